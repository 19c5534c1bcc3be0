// The Unity host's part in building Tep's scenes: the scenes are Unity assets that aren't here, so these
// builders, registered for Application.LoadLevel, make the objects and scripts that the scripts look up,
// set as a scene sets them in the inspector. The example and the tests both use them.
using System;
using System.Linq;
using SWS;
using UnityEngine;

public static class Scenes
{
    // The pet's parts, below zsiri Global_CTRL; the tapped ones carry a collider.
    static readonly string[] Parts = { "HEAD", "earright", "earleft", "front_top", "front_center", "front_bottom",
        "frontback_top", "frontback_center", "rear_top", "rear_center", "rear_bottom", "rearback_top", "rearback_center",
        "eyelid", "eyelid_low", "neck", "tail", "body_GEO", "neck_GEO", "hat", "light", "eyeblack", "eyeblack2",
        "poop_texture", "fly_1", "fly_2", "fly_3", "startobject" };
    static readonly string[] Tapped = { "HEAD", "front_top", "front_center", "front_bottom", "rear_top", "rear_center",
        "rear_bottom", "neck", "tail", "body_GEO", "hat", "poop_texture", "startobject" };
    static readonly string[] Paths = { "fart1", "fart2", "fart3", "test1", "test2", "test3", "test4", "test5", "test6",
        "test7", "test8", "test9", "test10", "test11" };

    public static void Register()
    {
        // The player's first scene: the start button, and the poop left from before.
        Player.Scenes["start"] = () =>
        {
            Pet(true);
            Stage().AddComponent<normal_script>().audioClip = new[] { "ppp", "kiss", "kiss_long", "kiss_middle", "kiss_simple" }
                .Select(clip => Resources.Load("soundeffect/" + clip, typeof(AudioClip)) as AudioClip).ToArray();
        };
        Player.Scenes["happy"] = () =>
        {
            Pet(false, typeof(new_happy_tap), typeof(poo_script)).GetComponent<Animator>().Play("IDLE_EMPTY");
            Stage();
        };
        Player.Scenes["sick1"] = () => { Pet(false, typeof(sick1_script)); Stage(); };
        Player.Scenes["sick2"] = () => { Pet(false); Stage(); };
        Player.Scenes["dead"] = () => Stage();
    }

    // A press and a release on the object, aimed through the camera where it stands.
    public static void Tap(string name) => Tap(GameObject.Find(name));

    public static void Tap(GameObject target)
    {
        var point = Aim(target);
        Player.Press(point);
        Player.Release(point);
    }

    // The screen point of the object, through the camera where it stands.
    public static Vector3 Aim(GameObject target) => Camera.main.WorldToScreenPoint(target.transform.position);

    static GameObject Stage()
    {
        var camera = Make("Main Camera", null, 0, 0, typeof(Camera));
        camera.transform.position = new Vector3(0, 0, -10);
        camera.GetComponent<Camera>().orthographicSize = 10;
        return Make("GOD_object", null, 0, 0, typeof(AudioSource), typeof(Scene_loader), typeof(coloring), typeof(screenshot), typeof(camera_settings));
    }

    static GameObject Pet(bool start, params Type[] scripts)
    {
        for (int i = 0; i < 3; i++)
            Make("Layer" + (i + 1), null, 0, 0, typeof(SpriteRenderer), typeof(ownParallax)).GetComponent<ownParallax>().Speed = i + 1;
        var fix_bg = Make("fix_bg", null, 0, 0, typeof(SpriteRenderer));
        if (!start) fix_bg.AddComponent<bg_changer>();

        for (int i = 0; i < Paths.Length; i++)
        {
            var path = Make(Paths[i], null, 0, 0, typeof(PathManager));
            path.GetComponent<PathManager>().waypoints = new[]
                { Make("Waypoint 0", path, i * 0.7f - 4.55f, 4).transform, Make("Waypoint 1", path, i * 0.7f - 4.55f, 8.5f).transform };
        }
        for (int i = 0; i < 14; i++)
            Make("box" + (i + 1), null, i % 7 * 1.5f - 4.5f, i < 7 ? 6 : -6, typeof(BoxCollider2D));

        var pet = Make("zsiri Global_CTRL", null, 0, 0, new[] { typeof(Animator), typeof(ownParallax), typeof(boxtap_script), typeof(set_hatlights_onoff) }.Concat(scripts).ToArray());
        pet.GetComponent<ownParallax>().Speed = 2;
        foreach (var name in Parts.Where(part => start || part != "startobject"))
        {
            int i = Array.IndexOf(Parts, name);
            var part = Make(name, pet, i % 6 * 1.5f - 3.75f, i / 6 * 1.5f - 3.75f, name.EndsWith("_GEO") ? typeof(Renderer) : typeof(SpriteRenderer));
            if (Tapped.Contains(name)) part.AddComponent<BoxCollider2D>();
            if (name == "eyeblack2" || (!start && (name == "poop_texture" || name.StartsWith("fly_")))) part.GetComponent<Renderer>().enabled = false;
        }
        for (int i = 1; i <= 3; i++)
        {
            var fly = GameObject.Find("fly_" + i);
            var move = (splineMove)fly.AddComponent(i < 3 ? typeof(bezierMove) : typeof(splineMove));
            move.pathContainer = GameObject.Find("fart" + i).GetComponent<PathManager>();
        }
        return pet;
    }

    static GameObject Make(string name, GameObject parent, float x, float y, params Type[] components)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, y);
        foreach (var type in components) made.AddComponent(type);
        return made;
    }
}
