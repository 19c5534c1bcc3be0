/*
 * Handles taps on the pet's named colliders by setting animator booleans, playing clips from an
 * inspector array and spawning effects, and clears those booleans again on release. Start caches
 * the Animator of "zsiri Global_CTRL", and Update does nothing until that has succeeded. Each
 * press casts a 2D ray from the main camera and switches on the lower-cased name of the object it
 * hits. Addbutterfly and the head branch spawn sprites that follow waypoint paths. PlaySound picks
 * a clip by index for the AudioSource on "GOD_object", and the poop_texture branch hides the poop
 * and its flies.
 */
using DG.Tweening;
using SWS;
using System;
using UnityEngine;

public class normal_script : MonoBehaviour
{
    //Internal allapotok
    //Allat, mozgásjelzők
    private Animator anim;

    /// <summary>
    /// Clips are played by index, and Update uses indices 0 to 4, so the array needs at least five
    /// entries or PlaySound throws IndexOutOfRangeException.
    /// </summary>
    public AudioClip[] audioClip;

    private static int waitState = Animator.StringToHash("default_nothing");

    // Use this for initialization
    void Start()
    {
        // If no object has this name, the lookup fails before anything is assigned, anim stays
        // null, and the guard in Update keeps the script idle.
        anim = GameObject.Find("zsiri Global_CTRL").GetComponent<Animator>();
        
    }
    /// <summary>
    /// Sets the same start_anim flag as tapping the startobject collider. It needs Start to have
    /// run first, because anim is null before that.
    /// </summary>
    public void Start_animations()
    {
        //Start gomb ezzel fog beindulni.
        anim.SetBool("start_anim", true);
    }

    /// <summary>
    /// Unlike the audio helpers in the other tap scripts, this one takes an index into audioClip
    /// and plays without checking TEPOBJECT.ISAUDIO.
    /// </summary>
    void PlaySound(int clip)
    {
        AudioSource audio = GameObject.Find("GOD_object").GetComponent<AudioSource>();
        audio.clip = audioClip[clip];
        audio.Play();
    }

    //Pillangót hagyó effekt, amely jelenleg 3 pillangót rak le
    void Addbutterfly()
    {
        // Spawns three butterflies on paths fart1 to fart3, each with its own splineMove, scale
        // 0.3, collider and delete_hearth, and then starts all three.
        GameObject butterfly1 = new GameObject();
        GameObject butterfly2 = new GameObject();
        GameObject butterfly3 = new GameObject();

        butterfly1.AddComponent<SpriteRenderer>();
        butterfly1.GetComponent<SpriteRenderer>().sprite = Resources.Load("backgrounds/butterfly", typeof(Sprite)) as Sprite;
        butterfly2.AddComponent<SpriteRenderer>();
        butterfly2.GetComponent<SpriteRenderer>().sprite = Resources.Load("backgrounds/butterfly", typeof(Sprite)) as Sprite;
        butterfly3.AddComponent<SpriteRenderer>();
        butterfly3.GetComponent<SpriteRenderer>().sprite = Resources.Load("backgrounds/butterfly", typeof(Sprite)) as Sprite;

        butterfly1.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        butterfly2.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        butterfly3.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        splineMove spline = butterfly1.AddComponent<splineMove>();
        splineMove spline2 = butterfly2.AddComponent<splineMove>();
        splineMove spline3 = butterfly3.AddComponent<splineMove>();
        spline.pathMode = DG.Tweening.PathMode.Full3D;
        spline2.pathMode = DG.Tweening.PathMode.Full3D;
        spline3.pathMode = DG.Tweening.PathMode.Full3D;
        spline.pathContainer = WaypointManager.Paths["fart1"];
        butterfly1.transform.position = WaypointManager.Paths["fart1"].GetPathPoints(false)[0];
        spline2.pathContainer = WaypointManager.Paths["fart2"];
        butterfly2.transform.position = WaypointManager.Paths["fart2"].GetPathPoints(false)[0];
        spline3.pathContainer = WaypointManager.Paths["fart3"];
        butterfly3.transform.position = WaypointManager.Paths["fart3"].GetPathPoints(false)[0];
        // The collider is added after the sprite is set, so it is sized to the sprite's bounds.
        butterfly1.AddComponent<BoxCollider2D>();
        butterfly1.AddComponent<delete_hearth>();
        butterfly2.AddComponent<BoxCollider2D>();
        butterfly2.AddComponent<delete_hearth>();
        butterfly3.AddComponent<BoxCollider2D>();
        butterfly3.AddComponent<delete_hearth>();

        spline.StartMove();
        spline2.StartMove();
        spline3.StartMove();
    }
    //Szívek effekt
    void AddHearts()
    {
        // Spawns a heart at scale 0.1 on a random path. Update's head case builds its own heart at
        // scale 0.5 instead of calling this.
        GameObject heart = new GameObject();
        heart.AddComponent<SpriteRenderer>();
        heart.GetComponent<SpriteRenderer>().sprite = Resources.Load("backgrounds/heart_04", typeof(Sprite)) as Sprite;
        heart.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        splineMove spline = heart.AddComponent<splineMove>();
        spline.pathMode = DG.Tweening.PathMode.Full3D;
        // Integer Range excludes 12, so the path is one of test1 to test11.
        int random = UnityEngine.Random.Range(1, 12);
        spline.pathContainer = WaypointManager.Paths["test" + random.ToString()];
        heart.transform.position = WaypointManager.Paths["test" + random.ToString()].GetPathPoints(false)[0];
        //szivecske nemtés máshonnan
        heart.AddComponent<BoxCollider2D>();
        heart.AddComponent<delete_hearth>();
        spline.StartMove();
    }
    // Update is called once per frame
    void Update()
    {

        // Skips all input while the animator has not been found.
        if (anim != null)
        {
            // When a press and a release land in the same frame, only the press is handled,
            // because the release sits in the else branch.
            if (Input.GetMouseButtonDown(0))
            {

                //Strelka érintés
                //A fekete slepp-el kell állitani a szoveti colliderekre.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // Physics2D.Raycast returns the first 2D collider along the camera ray through the
                // touch point, and hit.collider is null on a miss.
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
                if (hit.collider != null)
                {
                    GameObject NormalAnimHit = hit.transform.gameObject;
                    BoxCollider2D col = NormalAnimHit.GetComponent<BoxCollider2D>();
                    if (col != null)
                    {
                        string presentCollider = col.name;
                        // The match ignores case. Spawned hearts and butterflies are named "New
                        // Game Object", so taps on them land in default.
                        switch (presentCollider.ToLower())
                        {

                            // Same effect as Start_animations. start_anim is not cleared on
                            // release, so it stays true.
                            case "startobject":
                                //Start gomb
                                anim.SetBool("start_anim", true);
                                break;
                            case "body_geo":
                                            //Testre tapuláskor pillangót hagyó effekt történik
                                Addbutterfly();
                                // Plays entry 4 of audioClip.
                                PlaySound(4);
                                break;
                            case "head"://kiss
                                        //Fejre tapuláskor szíveket rak le effekt
                                GameObject heart = new GameObject();

                                // The head case builds its heart inline at scale 0.5 and loads the
                                // sprite on every tap.
                                heart.AddComponent<SpriteRenderer>();
                                heart.GetComponent<SpriteRenderer>().sprite = Resources.Load("backgrounds/heart_04", typeof(Sprite)) as Sprite;
                                heart.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                                splineMove spline = heart.AddComponent<splineMove>();
                                spline.pathMode = DG.Tweening.PathMode.Full3D;
                                int random = UnityEngine.Random.Range(1, 12);
                                spline.pathContainer = WaypointManager.Paths["test" + random.ToString()];
                                heart.transform.position = WaypointManager.Paths["test" + random.ToString()].GetPathPoints(false)[0];
                                //szivecske nemtés máshonnan
                                heart.AddComponent<BoxCollider2D>();
                                heart.AddComponent<delete_hearth>();
                                spline.StartMove();
                                break;
                            // All three front cases play clip 1 and set jumpfail; the three rear
                            // cases play clip 2 and set surprised.
                            case "front_top":
                                //Elülső felső testrészt ért tapulásra megijedt ugrás történik
                                //ezzel egyidőben egy hangleátszás is.
                                PlaySound(1);
                                // jumpfail stays true until the release branch below clears it.
                                anim.SetBool("jumpfail", true);
                                break;
                            case "front_center":
                                PlaySound(1);
                                //Elülső közép testrészt ért tapulásra megijedt ugrás történik
                                //ezzel egyidőben egy hangleátszás is.
                                anim.SetBool("jumpfail", true);
                                break;
                            case "front_bottom":
                                PlaySound(1);
                                //Elülső ale testrészt ért tapulásra megijedt ugrás történik
                                //ezzel egyidőben egy hangleátszás is.
                                anim.SetBool("jumpfail", true);
                                break;
                            case "rear_top":
                                PlaySound(2);
                                //Hátulsó felső testrészt ért tapulásra meglepődött animáció
                                //történik, egyidőben van egy hangleátszás is.
                                anim.SetBool("surprised", true);
                                break;
                            case "rear_center":
                                PlaySound(2);
                                //Hátulsó közepső testrészt ért tapulásra meglepődött animáció
                                //történik, egyidőben van egy hangleátszás is.
                                anim.SetBool("surprised", true);
                                break;
                            case "rear_bottom":
                                PlaySound(2);
                                //Hátulsó alsó testrészt ért tapulásra meglepődött animáció
                                //történik, egyidőben van egy hangleátszás is.
                                anim.SetBool("surprised", true);
                                break;
                            case "neck":
                                // Plays clip 0 and sets angryatuser; the tail case below plays
                                // clip 3 and sets tailgrab_tumblec.
                                PlaySound(0);
                                //Nyakszirt részt ért tapulásra idegesen visszaböfög animáció
                                //történik, egyidőben van egy hangleátszás is.
                                anim.SetBool("angryatuser", true);
                                break;
                            case "tail":
                                PlaySound(3);
                                //Farok gombócra tapulásra, össze bújik animáció
                                //történik, egyidőben van egy hangleátszás is.
                                anim.SetBool("tailgrab_tumblec", true);
                                break;
                            case "poop_texture":
                                //Kaki colliderre tapulásra, hozzátartozó effectek eltűnése.
                                SpriteRenderer poop = GameObject.Find("poop_texture").GetComponent<SpriteRenderer>();
                                if (poop.enabled)
                                {
                                    SpriteRenderer fly1 = GameObject.Find("fly_1").GetComponent<SpriteRenderer>();
                                    SpriteRenderer fly2 = GameObject.Find("fly_2").GetComponent<SpriteRenderer>();
                                    SpriteRenderer fly3 = GameObject.Find("fly_3").GetComponent<SpriteRenderer>();

                                    // fly_1 and fly_2 move with bezierMove and fly_3 with
                                    // splineMove. Hiding a renderer does not stop its mover, so
                                    // each mover is stopped as well.
                                    bezierMove move1 = GameObject.Find("fly_1").GetComponent<bezierMove>();
                                    bezierMove move2 = GameObject.Find("fly_2").GetComponent<bezierMove>();
                                    splineMove move3 = GameObject.Find("fly_3").GetComponent<splineMove>();

                                    fly1.enabled = false;
                                    fly2.enabled = false;
                                    fly3.enabled = false;
                                    poop.enabled = false;

                                    move1.Stop();
                                    move2.Stop();
                                    move3.Stop();

                                }
                                break;

                            default:
                                break;
                        }

                    }
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                //A tapulás előtt működési animációk abbahagyása, felengedésekor.
                //Ez minden itt szereplő animátorra vonatkozik, tehát felülnél
                //Ezek leálitva lesznek.
                if (anim.GetBool("surprised_lookaround"))
                {
                    // surprised_lookaround, excited_jumpfail and jumpinplace_standfail are never
                    // set by this class; they are cleared here along with the flags it does set.
                    anim.SetBool("surprised_lookaround", false);
                }

                if (anim.GetBool("tailgrab_tumblec"))
                {
                    anim.SetBool("tailgrab_tumblec", false);
                }

                if (anim.GetBool("angryatuser"))
                {
                    anim.SetBool("angryatuser", false);
                }

                if (anim.GetBool("excited_jumpfail"))
                {
                    anim.SetBool("excited_jumpfail", false);
                }

                if (anim.GetBool("jumpinplace_standfail"))
                {
                    anim.SetBool("jumpinplace_standfail", false);
                }

                if(anim.GetBool("jumpfail"))
                {
                    anim.SetBool("jumpfail", false);
                }

                if(anim.GetBool("jumpinplace_standfail"))
                {
                    anim.SetBool("jumpinplace_standfail", false);
                }

                // surprised is the flag set by the three rear cases.
                if (anim.GetBool("surprised"))
                {
                    anim.SetBool("surprised", false);
                }

            }
        }


    }
}
