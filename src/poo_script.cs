/*
 * Pops the poop when its collider is tapped: it plays a pop sound, hides the three flies, stops
 * their movers and finally hides the poop itself.
 */
using DG.Tweening;
using SWS;
using UnityEngine;

public class poo_script : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Plays through the AudioSource on "GOD_object" and replaces its current clip, but only when
    /// TEPOBJECT.ISAUDIO is set.
    /// </summary>
    void PlaySound(AudioClip clip)
    {
        if (TEPOBJECT.ISAUDIO)
        {
            AudioSource audio = GameObject.Find("GOD_object").GetComponent<AudioSource>();
            audio.clip = clip;
            audio.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
            if (hit.collider != null)
            {
                GameObject poopHit = hit.transform.gameObject;
                BoxCollider2D col = poopHit.GetComponent<BoxCollider2D>();
                if (col != null)
                {
                    // The name is compared exactly, so unlike the lower-casing switch scripts this
                    // check needs the exact case "poop_texture".
                    string clickedCollider = col.name;
                    //Kakira tapulásakkor elpukkanása
                    //Hozzátartozó effekt eltünése
                    if (clickedCollider == "poop_texture")
                    {
                        SpriteRenderer poop = GameObject.Find("poop_texture").GetComponent<SpriteRenderer>();
                        // The poop renderer's enabled flag marks the poop as present. It is
                        // cleared last, so any later tap skips the whole block.
                        if (poop.enabled)
                        {

                            // The clip is loaded on every pop even when audio is off; only
                            // PlaySound decides whether it is heard.
                            AudioClip popSound = Resources.Load("soundeffect/Pops_01", typeof(AudioClip)) as AudioClip;
                            PlaySound(popSound);
                            GameObject.Find("fly_1").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("fly_2").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("fly_3").GetComponent<SpriteRenderer>().enabled = false;
                            GameObject.Find("fly_1").GetComponent<bezierMove>().Stop();
                            GameObject.Find("fly_2").GetComponent<bezierMove>().Stop();
                            GameObject.Find("fly_3").GetComponent<splineMove>().Stop();
                            poop.enabled = false;
                            
                        }

                    }
                }
            }
        }
    }
}
