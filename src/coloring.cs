/*
 * Tints the character's body with one colour, given either as 0–255 RGB or as a hex string. Both
 * methods go through the SpriteRenderers under "zsiri Global_CTRL" and colour those whose names
 * are in a fixed list. They then put the same colour into the _EmissionColor of the neck_GEO and
 * body_GEO materials. The hex form also stores its string in TEPOBJECT.COLOR.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class coloring : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {

    }


    void Setcolor(float r, float g, float b)
    {
        Debug.Log("Setcolor r:" + r + " g:" + g + " b:" + b);
        // Each channel is divided by 255 into Unity's 0–1 range, so 255, 128, 0 gives (1, about
        // 0.502, 0); alpha is fixed at 1.
        Color color = new Color(r / 255, g / 255, b / 255, 1f);
        //body color
        SpriteRenderer[] tSprite = GameObject.Find("zsiri Global_CTRL").GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer r1 in tSprite)
        {
            // Exact, case-sensitive name match; the names that appear twice in the list match
            // nothing extra.
            if (r1.name == "HEAD" ||
            r1.name == "earright" ||
            r1.name == "earleft" ||
            r1.name == "front_center" ||
            r1.name == "front_top" ||
            r1.name == "frontback_top" ||
            r1.name == "frontback_center" ||
            r1.name == "front_center" ||
            r1.name == "front_top" ||
            r1.name == "rear_center" ||
            r1.name == "rear_top" ||
            r1.name == "rearback_top" ||
            r1.name == "rearback_center" ||
            r1.name == "front_center" ||
            r1.name == "front_top" ||
            r1.name == "eyelid" ||
            r1.name == "eyelid_low")
            {
                r1.color = color;
            }
        }

        Renderer neck = GameObject.Find("neck_GEO").GetComponent<Renderer>();
        Renderer shell = GameObject.Find("body_GEO").GetComponent<Renderer>();
        // Reading .material gives each renderer its own material copy, so only these two renderers
        // change, not others sharing the asset.
        neck.material.SetColor("_EmissionColor", color);
        shell.material.SetColor("_EmissionColor", color);

    }

    void SetcolorHex(String hexa)
    {
        Debug.Log("SetcolorHex: " + hexa);
        Color colorhex;
        // An empty string changes nothing and leaves TEPOBJECT.COLOR as it was.
        if (hexa != string.Empty)
        {
            // The parse result is not looked at, so TEPOBJECT.COLOR takes the string whatever the
            // parse returns.
            Color.TryParseHexString(hexa, out colorhex);
            TEPOBJECT.COLOR = hexa;
            SpriteRenderer[] tSprite = GameObject.Find("zsiri Global_CTRL").GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer r1 in tSprite)
            {
                if (r1.name == "HEAD" ||
                r1.name == "earright" ||
                r1.name == "earleft" ||
                r1.name == "front_center" ||
                r1.name == "front_top" ||
                r1.name == "frontback_top" ||
                r1.name == "frontback_center" ||
                r1.name == "front_center" ||
                r1.name == "front_top" ||
                r1.name == "rear_center" ||
                r1.name == "rear_top" ||
                r1.name == "rearback_top" ||
                r1.name == "rearback_center" ||
                r1.name == "front_center" ||
                r1.name == "front_top" ||
                r1.name == "eyelid" ||
                r1.name == "eyelid_low")
                {
                    r1.color = colorhex;

                }
            }

            Renderer neck = GameObject.Find("neck_GEO").GetComponent<Renderer>();
            Renderer shell = GameObject.Find("body_GEO").GetComponent<Renderer>();
            neck.material.SetColor("_EmissionColor", colorhex);
            shell.material.SetColor("_EmissionColor", colorhex);
        }
    }


}
