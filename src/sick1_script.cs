/*
 * Keeps the sickstandtest flag of the Animator on "zsiri Global_CTRL" set while a body_geo or head
 * collider is pressed, and clears it on release. Start caches the animator, and Update ignores
 * input until it is set.
 */
using UnityEngine;

public class sick1_script : MonoBehaviour
{
    //Internal allapotok
    //Allat, mozgásjelzők.
    private Animator anim;
    // Use this for initialization
    void Start()
    { 
        anim = GameObject.Find("zsiri Global_CTRL").GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (anim != null)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
                if (hit.collider != null)
                {
                    GameObject hitSicknessCol = hit.transform.gameObject;
                    BoxCollider2D col = hitSicknessCol.GetComponent<BoxCollider2D>();
                    if (col != null)
                    {
                        string clickedCollider = col.name;
                        // The match is lower-cased, both cases set the same flag, and any other
                        // name is ignored.
                        switch (clickedCollider.ToLower())
                        {
                            case "body_geo":
                                anim.SetBool("sickstandtest", true);
                                break;
                            case "head":
                                anim.SetBool("sickstandtest", true);
                                break;
                        }
                    }
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // The release is handled only in frames without a press, because it is the else
                // branch.
                if (anim.GetBool("sickstandtest"))
                {
                    anim.SetBool("sickstandtest", false);
                }
            }
        }
    }
}
