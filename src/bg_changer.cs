/*
 * Switches the scene's backdrop between a three-layer parallax set and a single fixed sprite,
 * picked by a background name. Start reapplies the name held in TEPOBJECT.BG_Name, and
 * ChangeBackground writes each new name back there, so that shared static carries the choice. Each
 * case finds Layer1, Layer2, Layer3, fix_bg and "zsiri Global_CTRL" by name. It then switches
 * their SpriteRenderer and ownParallax components on or off as a group and sets
 * TEPOBJECT.ISPARALAX to match. These objects must exist and be active when it runs, because
 * GameObject.Find returns null otherwise and the component calls that follow would throw.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour that applies the stored background as soon as its object starts; ChangeBackground
/// can also be called directly to switch backgrounds later.
/// </summary>
public class bg_changer : MonoBehaviour
{
    void Start()
    {
        Debug.Log("bg_changer start_changebackground:" + TEPOBJECT.BG_Name);
        // Reapplies whatever name was last stored, so a background chosen earlier is restored each
        // time this component starts.
        ChangeBackground(TEPOBJECT.BG_Name);
    }

    void Update()
    {
    }

    /// <summary>
    /// Matching is case-insensitive through ToLower, so "Seattle" and "seattle" take the same case;
    /// bgname must not be null, or ToLower throws before anything changes. A name outside the
    /// listed cases falls to default, which builds the same fixed flower backdrop as the "flower"
    /// case.
    /// </summary>
    public void ChangeBackground(string bgname)
    {
        // Looked up once before the switch; the fixed-image cases assign their sprite through this
        // reference.
        var fixbg = GameObject.Find("fix_bg");
        // Stored with its original casing and before any case runs, so even an unmatched name is
        // kept and handed back in by Start.
        TEPOBJECT.BG_Name = bgname;
        switch (bgname.ToLower())
        {
            case "cloudy":
                //cloudy
                var cla1 = GameObject.Find("Layer1");
                var cla2 = GameObject.Find("Layer2");
                var cla3 = GameObject.Find("Layer3");
                // Parallax sprites load from Resources under backgrounds/paralax/<name>/, one file
                // per depth: back goes to Layer1, mid to Layer2, front to Layer3. For "cloudy" the
                // first path is backgrounds/paralax/cloudy/back. Resources.Load returns null for a
                // missing asset, so that layer would then draw nothing.
                cla1.GetComponent<SpriteRenderer>().sprite = Resources.Load(
                    "backgrounds/paralax/" + bgname.ToLower() + "/back", typeof(Sprite))
                    as Sprite;
                cla2.GetComponent<SpriteRenderer>().sprite = Resources.Load(
                    "backgrounds/paralax/" + bgname.ToLower() + "/mid", typeof(Sprite))
                    as Sprite;
                cla3.GetComponent<SpriteRenderer>().sprite = Resources.Load(
                    "backgrounds/paralax/" + bgname.ToLower() + "/front", typeof(Sprite))
                    as Sprite;

                // Renderers are re-enabled here because the fixed-image cases turn them off.
                cla1.GetComponent<SpriteRenderer>().enabled = true;
                cla2.GetComponent<SpriteRenderer>().enabled = true;
                cla3.GetComponent<SpriteRenderer>().enabled = true;
                // Set true in every layered case and false in every fixed-image case, so code
                // reading this flag can tell which mode is showing.
                TEPOBJECT.ISPARALAX = true;

                // The parallax scripts on all three layers and on the "zsiri Global_CTRL" object
                // are switched on together, so movement stays in step with the visible layers.
                cla1.GetComponent<ownParallax>().enabled = true;
                cla2.GetComponent<ownParallax>().enabled = true;
                cla3.GetComponent<ownParallax>().enabled = true;
                GameObject.Find("zsiri Global_CTRL").GetComponent
                <ownParallax>().enabled = true;

                // Hides the fixed backdrop so it does not draw behind or over the layers.
                GameObject.Find("fix_bg").GetComponent<SpriteRenderer>().enabled = false;
                break;
            case "flower":
                //flower
                var fla1 = GameObject.Find("Layer1");
                var fla2 = GameObject.Find("Layer2");
                var fla3 = GameObject.Find("Layer3");

                // In fixed-image mode the layers and their parallax scripts are switched off;
                // whatever sprites they last held stay assigned but are not drawn.
                fla1.GetComponent<SpriteRenderer>().enabled = false;
                fla2.GetComponent<SpriteRenderer>().enabled = false;
                fla3.GetComponent<SpriteRenderer>().enabled = false;
                TEPOBJECT.ISPARALAX = false;

                fla1.GetComponent<ownParallax>().enabled = false;
                fla2.GetComponent<ownParallax>().enabled = false;
                fla3.GetComponent<ownParallax>().enabled = false;
                GameObject.Find("zsiri Global_CTRL").GetComponent
                <ownParallax>().enabled = false;
                GameObject.Find("fix_bg").GetComponent<SpriteRenderer>().enabled = true;

                // Fixed images load straight from backgrounds/<name>, outside the paralax folder.
                fixbg.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/flower", typeof(Sprite)) as Sprite;
                break;
            case "seattle":
                // Same steps as "cloudy", with sprites from backgrounds/paralax/seattle/.
                var csea1 = GameObject.Find("Layer1");
                var csea2 = GameObject.Find("Layer2");
                var csea3 = GameObject.Find("Layer3");
                csea1.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/paralax/" + bgname.ToLower() + "/back", typeof(Sprite))
                    as Sprite;
                csea2.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/paralax/" + bgname.ToLower() + "/mid", typeof(Sprite))
                    as Sprite;
                csea3.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/paralax/" + bgname.ToLower() + "/front", typeof(Sprite))
                    as Sprite;

                csea1.GetComponent<SpriteRenderer>().enabled = true;
                csea2.GetComponent<SpriteRenderer>().enabled = true;
                csea3.GetComponent<SpriteRenderer>().enabled = true;
                TEPOBJECT.ISPARALAX = true;

                csea1.GetComponent<ownParallax>().enabled = true;
                csea2.GetComponent<ownParallax>().enabled = true;
                csea3.GetComponent<ownParallax>().enabled = true;
                GameObject.Find("zsiri Global_CTRL").GetComponent
                <ownParallax>().enabled = true;

                GameObject.Find("fix_bg").GetComponent<SpriteRenderer>().enabled = false;
                break;
            case "turtleland":
                // Same layered steps, with sprites from backgrounds/paralax/turtleland/.
                var turl1 = GameObject.Find("Layer1");
                var turl2 = GameObject.Find("Layer2");
                var turl3 = GameObject.Find("Layer3");
                turl1.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/paralax/" + bgname.ToLower() + "/back", typeof(Sprite))
                    as Sprite;
                turl2.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/paralax/" + bgname.ToLower() + "/mid", typeof(Sprite))
                    as Sprite;
                turl3.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/paralax/" + bgname.ToLower() + "/front", typeof(Sprite))
                    as Sprite;

                turl1.GetComponent<SpriteRenderer>().enabled = true;
                turl2.GetComponent<SpriteRenderer>().enabled = true;
                turl3.GetComponent<SpriteRenderer>().enabled = true;
                TEPOBJECT.ISPARALAX = true;

                turl1.GetComponent<ownParallax>().enabled = true;
                turl2.GetComponent<ownParallax>().enabled = true;
                turl3.GetComponent<ownParallax>().enabled = true;
                GameObject.Find("zsiri Global_CTRL").GetComponent
                <ownParallax>().enabled = true;

                GameObject.Find("fix_bg").GetComponent<SpriteRenderer>().enabled = false;
                break;
            case "universe":
                // Same layered steps, with sprites from backgrounds/paralax/universe/.
                var univ1 = GameObject.Find("Layer1");
                var univ2 = GameObject.Find("Layer2");
                var univ3 = GameObject.Find("Layer3");
                univ1.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/paralax/" + bgname.ToLower() + "/back", typeof(Sprite))
                    as Sprite;
                univ2.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/paralax/" + bgname.ToLower() + "/mid", typeof(Sprite))
                    as Sprite;
                univ3.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/paralax/" + bgname.ToLower() + "/front", typeof(Sprite))
                    as Sprite;

                univ1.GetComponent<SpriteRenderer>().enabled = true;
                univ2.GetComponent<SpriteRenderer>().enabled = true;
                univ3.GetComponent<SpriteRenderer>().enabled = true;
                TEPOBJECT.ISPARALAX = true;

                univ1.GetComponent<ownParallax>().enabled = true;
                univ2.GetComponent<ownParallax>().enabled = true;
                univ3.GetComponent<ownParallax>().enabled = true;
                GameObject.Find("zsiri Global_CTRL").GetComponent
                <ownParallax>().enabled = true;

                GameObject.Find("fix_bg").GetComponent<SpriteRenderer>().enabled = false;
                break;
            case "urban":
                // Uses only two layers: Layer3 gets no new sprite, and both its renderer and its
                // ownParallax are disabled. The other two layers and the controller's ownParallax
                // stay on.
                var surb1 = GameObject.Find("Layer1");
                var surb2 = GameObject.Find("Layer2");
                var surb3 = GameObject.Find("Layer3");
                surb1.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/paralax/" + bgname.ToLower() + "/back", typeof(Sprite))
                    as Sprite;
                surb2.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/paralax/" + bgname.ToLower() + "/mid", typeof(Sprite))
                    as Sprite;

                surb1.GetComponent<SpriteRenderer>().enabled = true;
                surb2.GetComponent<SpriteRenderer>().enabled = true;
                surb3.GetComponent<SpriteRenderer>().enabled = false;
                TEPOBJECT.ISPARALAX = true;

                surb1.GetComponent<ownParallax>().enabled = true;
                surb2.GetComponent<ownParallax>().enabled = true;
                surb3.GetComponent<ownParallax>().enabled = false;
                GameObject.Find("zsiri Global_CTRL").GetComponent
                <ownParallax>().enabled = true;

                GameObject.Find("fix_bg").
                GetComponent<SpriteRenderer>().enabled = false;
                break;
            case "zenland":
                // zenland
                var zln1 = GameObject.Find("Layer1");
                var zln2 = GameObject.Find("Layer2");
                var zln3 = GameObject.Find("Layer3");

                zln1.GetComponent<SpriteRenderer>().enabled = false;
                zln2.GetComponent<SpriteRenderer>().enabled = false;
                zln3.GetComponent<SpriteRenderer>().enabled = false;
                TEPOBJECT.ISPARALAX = false;

                zln1.GetComponent<ownParallax>().enabled = false;
                zln2.GetComponent<ownParallax>().enabled = false;
                zln3.GetComponent<ownParallax>().enabled = false;
                GameObject.Find
                ("zsiri Global_CTRL").
                GetComponent<ownParallax>().enabled = false;

                GameObject.Find("fix_bg").
                GetComponent<SpriteRenderer>().enabled = true;

                fixbg.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/zenland", typeof(Sprite)) as Sprite;
                break;
            case "piratebay":
                // pirate
                var prc1 = GameObject.Find("Layer1");
                var prc2 = GameObject.Find("Layer2");
                var prc3 = GameObject.Find("Layer3");

                prc1.GetComponent<SpriteRenderer>().enabled = false;
                prc2.GetComponent<SpriteRenderer>().enabled = false;
                prc3.GetComponent<SpriteRenderer>().enabled = false;
                TEPOBJECT.ISPARALAX = false;

                prc1.GetComponent<ownParallax>().enabled = false;
                prc2.GetComponent<ownParallax>().enabled = false;
                prc3.GetComponent<ownParallax>().enabled = false;
                GameObject.Find("zsiri Global_CTRL").GetComponent
                <ownParallax>().enabled = false;
                GameObject.Find("fix_bg").
                GetComponent<SpriteRenderer>().enabled = true;

                fixbg.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/piratebay", typeof(Sprite)) as Sprite;
                break;
            default:
                //flower
                var fa1 = GameObject.Find("Layer1");
                var fa2 = GameObject.Find("Layer2");
                var fa3 = GameObject.Find("Layer3");

                fa1.GetComponent<SpriteRenderer>().enabled = false;
                fa2.GetComponent<SpriteRenderer>().enabled = false;
                fa3.GetComponent<SpriteRenderer>().enabled = false;
                TEPOBJECT.ISPARALAX = false;

                fa1.GetComponent<ownParallax>().enabled = false;
                fa2.GetComponent<ownParallax>().enabled = false;
                fa3.GetComponent<ownParallax>().enabled = false;
                GameObject.Find("zsiri Global_CTRL").
                GetComponent<ownParallax>().enabled = false;
                GameObject.Find("fix_bg").
                GetComponent<SpriteRenderer>().enabled = true;

                fixbg.GetComponent<SpriteRenderer>().sprite = Resources.Load
                ("backgrounds/flower", typeof(Sprite)) as Sprite;
                break;
        }
        fixbg = null;
        // Releases loaded assets that nothing references any more, such as sprites just replaced
        // on the layers or on fix_bg; Unity does this asynchronously.
        Resources.UnloadUnusedAssets();
    }
}
