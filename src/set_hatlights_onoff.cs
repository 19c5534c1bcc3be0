/*
 * Turns the sprite on the object named "light" on or off each time a 2D raycast from the main
 * camera hits the object named "hat".
 */
using UnityEngine;

public class set_hatlights_onoff : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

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
                GameObject button = hit.transform.gameObject;
                BoxCollider2D col = button.GetComponent<BoxCollider2D>();
                if (col != null)
                {
                    // The name match is exact and case-sensitive.
                    string clickedCollider = col.name;
                    //Kalpagra tapulasakor fény bekapcsolásorak-kikapcsolása
                    if (clickedCollider == "hat")
                    {
                        SpriteRenderer light = GameObject.Find("light").GetComponent<SpriteRenderer>();
                        // Skips the toggle when the light object has no SpriteRenderer.
                        if (light != null)
                        {
                            // Each tap flips the current state, so two taps bring it back to where
                            // it started.
                            if (light.enabled)
                            {
                                light.enabled = false;
                            }
                            else
                            {
                                light.enabled = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
