/*
 * Rotates an eye sprite to an angle chosen by which named box the player clicks, then turns it
 * back after a pause. Update casts each click into 2D physics and maps the hit BoxCollider2D's
 * name to an angle. It then starts RotateMe, which swaps the "eyeblack" sprite for "eyeblack2" and
 * turns it over about half a second. A System.Timers.Timer then waits 2000 ms and sets
 * _lookingback, which Update polls to start RotateMeBack. The static flags islookingat and
 * _lookingback keep new clicks out while either turn runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using System.Timers;

public class boxtap_script : MonoBehaviour {

	Quaternion _firstAngle;

    public static bool notstart;

    public static bool _lookingback;

    /// <summary>
    /// Replaced with a fresh instance on each step of RotateMe; timerTick stops it after its first
    /// tick.
    /// </summary>
    System.Timers.Timer _timer = new System.Timers.Timer();

    /// <summary>
    /// True while either coroutine is turning the eye; it is static, so every instance of this
    /// script shares it.
    /// </summary>
    public static bool islookingat = false;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Set by timerTick off the main thread; the return coroutine itself is started here on the
        // main thread.
        if (_lookingback == true)
        {

            this.StartCoroutine(this.RotateMeBack());

        }


        // Stays 0 unless a listed box name is hit, and 0 means no rotation.
        var angle = 0.0f;
        if (Input.GetMouseButtonDown(0))//if there is any click
        {
            var mousePosition = Input.mousePosition;

            Ray ray = Camera.main.ScreenPointToRay(mousePosition);

            // Casts from the camera ray's origin along its direction and reports only 2D
            // colliders.
            RaycastHit2D ray2D = Physics2D.Raycast(ray.origin, ray.direction);

            if (ray2D.collider != null)//if the raycast hits something:
            {

                //get the BoxCollider of whatever we hit if any and store it in 'box'
                BoxCollider2D box = ray2D.transform.gameObject.GetComponent<BoxCollider2D>();

                if (box != null) //if boxcollider exists or, in other words, if we clicked a cube:
                {
                    String tName = box.name;
                    // Names are lower-cased, so "Box3" and "box3" both give 70 degrees; any
                    // unlisted name leaves angle at 0.
                    switch (tName.ToLower())
                    {
                        case "box1":
                            angle = 15.0f;
                            break;
                        case "box2":
                            angle = 30.0f;
                            break;
                        case "box3":
                            angle = 70.0f;
                            break;
                        case "box4":
                            angle = 100.0f;
                            break;
                        case "box5":
                            angle = 120.0f;
                            break;
                        case "box6":
                            angle = 20.0f;
                            break;
                        case "box7":
                            angle = 45.0f;
                            break;
                        case "box8":
                            angle = 80.0f;
                            break;
                        case "box9":
                            angle = 105.0f;
                            break;
                        case "box10":
                            angle = 125.0f;
                            break;
                        case "box11":
                            angle = 15.0f;
                            break;
                        case "box12":
                            angle = 20.0f;
                            break;
                        case "box13":
                            angle = 115.0f;
                            break;
                        case "box14":
                            angle = 110.0f;
                            break;
                    }


                    // Lets only one turn run at a time: a click is ignored while the eye is
                    // returning or already turning.
                    if (_lookingback == false && angle != 0.0f)
                    {

                        if (islookingat == false)//start this only when not looking back..and only for one rotation each time

                        {

                            // Stops any pending return countdown; RotateMe starts a new one.
                            _timer.Stop();


                            this.StartCoroutine(this.RotateMe(angle));


                        }

                    }

                }
            }
        }

    }

    /// <summary>
    /// System.Timers.Timer raises this on a thread-pool thread, so it only sets a flag that Update
    /// acts on in a later frame.
    /// </summary>
    void timerTick(object sender, ElapsedEventArgs e)
    {
        _lookingback = true;


        _timer.Stop();


    }



    /// <summary>
    /// Vector3.back * to is (0, 0, -to), so box3 gives Euler(0, 0, -70), a clockwise turn about z.
    /// t grows by deltaTime/0.5 each frame, so the turn lasts about half a second, roughly 30 steps
    /// at 60 fps.
    /// </summary>
    IEnumerator RotateMe(float to)
    {
        var eye_old = GameObject.Find("eyeblack");
        var eye_new = GameObject.Find("eyeblack2");
        islookingat = true;
        eye_old.GetComponent<SpriteRenderer>().enabled = false;
        eye_new.GetComponent<SpriteRenderer>().enabled = true;

        var fromAngle = eye_new.transform.rotation;
        var toAngle = Quaternion.Euler(Vector3.back * (to));
        for (var t = 0f; t < 1; t += Time.deltaTime / 0.5f)
        {
            eye_new.transform.rotation = Quaternion.Lerp(fromAngle, toAngle, t);


            yield return null;


            // The timer is rebuilt on every frame of the turn, so the 2000 ms wait counts from the
            // last step, not the first.
            _timer.Dispose();
            _timer = new System.Timers.Timer();

            _timer.Elapsed += new ElapsedEventHandler(timerTick);

            _timer.Interval = 2000;

            _timer.Start();
            print("finished");

        }
        islookingat = false;

    }





    /// <summary>
    /// Turns eyeblack2 back to zero rotation over the same half second, then shows eyeblack again
    /// and clears both flags so taps work again.
    /// </summary>
    IEnumerator RotateMeBack()
    {
        _lookingback = true;
        var eye_old = GameObject.Find("eyeblack");
        var eye_new = GameObject.Find("eyeblack2");
        islookingat = true;

        var fromAngle = eye_new.transform.rotation;
        var toAngle = Quaternion.Euler(Vector3.back * (0f));
        for (var t = 0f; t < 1; t += Time.deltaTime / 0.5f)
        {
            eye_new.transform.rotation = Quaternion.Lerp(fromAngle, toAngle, t);



            yield return null;
        }
        eye_old.GetComponent<SpriteRenderer>().enabled = true;
        eye_new.GetComponent<SpriteRenderer>().enabled = false;
        islookingat = false;
        _lookingback = false;
    }
}
