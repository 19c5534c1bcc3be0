// One test a job of ../shared/JOBS.md, then the rules the jobs rest on: all through the scripts as the
// example joins them (its scene builders, messages to GOD_object, taps, tilts and frames).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance of this class for each test, so the constructor below runs before
/// every test. The assembly attribute above stops tests from running in parallel, so no two tests
/// share these statics at the same time.
/// </summary>
public class JobTests
{
    /// <summary>
    /// These are the sprite parts that must take the pet colour. "tail" is left out on purpose,
    /// because J4 checks that it stays white. The two meshes are checked through their emission
    /// colour instead.
    /// </summary>
    static readonly string[] Coloured = { "HEAD", "earright", "earleft", "front_center", "front_top", "frontback_top",
        "frontback_center", "rear_center", "rear_top", "rearback_top", "rearback_center", "eyelid", "eyelid_low" };

    // What the scripts and the engine keep in statics starts anew.
    public JobTests()
    {
        // Runs before the first Application.LoadLevel that each test makes.
        Scenes.Register();
        // Values that earlier tests left behind are cleared, such as HP 80 from Happy or COLOR
        // "#112233". Without this, threshold and colour checks would depend on the order the tests
        // run in.
        TEPOBJECT.HP = 0;
        TEPOBJECT.BG_Name = TEPOBJECT.CLOTHES = TEPOBJECT.COLOR = null;
        TEPOBJECT.ISAUDIO = TEPOBJECT.ISPARALAX = TEPOBJECT.SHOULDSHIT = false;
        boxtap_script._lookingback = boxtap_script.islookingat = false;
        // Tilt and gravity start at zero, so camera and layer moves are measured from rest. The
        // gyroscope stays off until a test turns it on.
        Input.acceleration = Input.gyro.gravity = Vector3.zero;
        Input.gyro.enabled = SystemInfo.supportsGyroscope = false;
        // Every test starts in the "start" scene after one frame. J7 and J8 tap objects there
        // without loading anything first.
        Application.LoadLevel("start");
        Player.Frame();
    }

    /// <summary>
    /// The lookup goes by name, so after a scene reload the same name finds the new object. The HP
    /// test relies on this with Assert.Same.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Each message is followed by one frame, so its effects are in place before the asserts.
    /// </summary>
    static void Send(string message, object value = null)
    {
        Find("GOD_object").SendMessage(message, value);
        Player.Frame();
    }
    /// <summary>
    /// Reads Renderer.enabled, so a hidden part is still active and can still be found by name.
    /// </summary>
    static bool Shown(string name) => Find(name).GetComponent<Renderer>().enabled;
    /// <summary>
    /// Tap reactions are recorded as parameters on this Animator.
    /// </summary>
    static Animator Pet => Find("zsiri Global_CTRL").GetComponent<Animator>();
    static AudioSource Audio => Find("GOD_object").GetComponent<AudioSource>();
    static Vector3 At(string name) => Find(name).transform.position;
    /// <summary>
    /// Gives null when no sprite is assigned, instead of throwing.
    /// </summary>
    static string Sprite(string name) => Find(name).GetComponent<SpriteRenderer>().sprite?.name;
    /// <summary>
    /// Lists the sprite names of every delete_hearth object in the scene. Tap effects are counted
    /// with it, for example three "butterfly" plus one "heart_04".
    /// </summary>
    static string[] Made() => UnityEngine.Object.FindObjectsOfType<delete_hearth>().Select(d => d.gameObject.GetComponent<SpriteRenderer>().sprite.name).ToArray();
    /// <summary>
    /// Press aims at the object's point from Scenes.Aim, and Release lets go at
    /// Input.mousePosition.
    /// </summary>
    static void Press(string name) => Player.Press(Scenes.Aim(Find(name)));
    static void Release() => Player.Release(Input.mousePosition);

    /// <summary>
    /// HP 80 lies above the happy threshold of 50, so this always lands in the "happy" scene.
    /// </summary>
    static void Happy(string background = "cloudy", string audio = "true")
    {
        // The fields are hp:background:clothes:audio:colour, and clothes keep both parts. J1
        // traces "60:seattle:hat:scarf:false:#FF0000" to HP 60, "seattle", "hat:scarf", false and
        // "#FF0000".
        Send("SetIniData", $"80:{background}:hat:scarf:{audio}:#FFFFFF");
    }

    /// <summary>
    /// A null layer sprite means that layer must be hidden with its ownParallax off. A non-null one
    /// must be shown with that sprite name. The fourth argument does the same for fix_bg.
    /// </summary>
    static void AssertBackground(string back, string mid, string front, string fix)
    {
        foreach (var (layer, sprite) in new[] { ("Layer1", back), ("Layer2", mid), ("Layer3", front) })
        {
            Assert.Equal(sprite != null, Shown(layer));
            Assert.Equal(sprite != null, Find(layer).GetComponent<ownParallax>().enabled);
            if (sprite != null) Assert.Equal(sprite, Sprite(layer));
        }
        // The pet's parallax must be on exactly when Layer1 is.
        Assert.Equal(back != null, Find("zsiri Global_CTRL").GetComponent<ownParallax>().enabled);
        Assert.Equal(fix != null, Shown("fix_bg"));
        if (fix != null) Assert.Equal(fix, Sprite("fix_bg"));
    }

    /// <summary>
    /// J1 starts from HP 0 in "dead", so SetIniData itself has to switch to "happy", since 60 is at
    /// least 50.
    /// </summary>
    [Fact]
    public void J1_SetIniData_holds_the_data_and_loads_its_scene_background_and_colour()
    {
        Send("LoadScenefromStringHP", "0");
        Send("SetIniData", "60:seattle:hat:scarf:false:#FF0000");
        Assert.Equal((60, "seattle", "hat:scarf", false, "#FF0000"),
            (TEPOBJECT.HP, TEPOBJECT.BG_Name, TEPOBJECT.CLOTHES, TEPOBJECT.ISAUDIO, TEPOBJECT.COLOR));
        Assert.Equal("happy", Application.loadedLevelName);
        AssertBackground("back", "mid", "front", null);
        // "#FF0000" parses to Color(1, 0, 0, 1).
        Assert.Equal(new Color(1, 0, 0, 1), Find("HEAD").GetComponent<SpriteRenderer>().color);
    }

    /// <summary>
    /// HP 30 falls in the 20 to 49 band. Audio comes back on even though the constructor cleared
    /// it.
    /// </summary>
    [Fact]
    public void J2_LoadScenefromStringHP_loads_the_scene_of_the_health_with_audio_on()
    {
        Send("LoadScenefromStringHP", "30");
        Assert.Equal("sick1", Application.loadedLevelName);
        Assert.True(TEPOBJECT.ISAUDIO);
    }

    [Fact]
    public void HP_edges_choose_the_scene_and_the_scene_already_there_is_not_reloaded()
    {
        Send("SetIniData", "80:cloudy:a:b:true:#FFFFFF");
        // The edges are: 50 gives happy, 49 and 20 give sick1, 19 and 1 give sick2, and 0 gives
        // dead.
        foreach (var (hp, scene) in new[] { ("50", "happy"), ("49", "sick1"), ("20", "sick1"), ("19", "sick2"), ("1", "sick2"), ("0", "dead") })
        {
            Send("LoadScenefromStringHP", hp);
            Assert.Equal(scene, Application.loadedLevelName);
        }
        // Sending the same HP twice must keep the same GOD_object. A reload would create a new one
        // under the same name.
        foreach (var hp in new[] { "80", "30", "10", "0" })
        {
            Send("LoadScenefromStringHP", hp);
            var god = Find("GOD_object");
            Send("LoadScenefromStringHP", hp);
            Assert.Same(god, Find("GOD_object"));
        }
    }

    /// <summary>
    /// "Universe" uses all three layers, while "piratebay" shows only fix_bg.
    /// </summary>
    [Fact]
    public void J3_ChangeBackground_and_bg_changer_Start_show_the_background()
    {
        Happy();
        Send("ChangeBackground", "Universe");
        Assert.Equal("Universe", TEPOBJECT.BG_Name);
        AssertBackground("back", "mid", "front", null);
        Send("ChangeBackground", "piratebay");
        AssertBackground(null, null, null, "piratebay");

        // Setting BG_Name directly and then loading a scene checks the changer that runs on Start,
        // not the message path.
        TEPOBJECT.BG_Name = "zenland";
        Application.LoadLevel("sick2");
        Player.Frame();
        AssertBackground(null, null, null, "zenland");
    }

    [Fact]
    public void Urban_hides_Layer3_and_an_unknown_background_falls_back_to_flower_in_both_changers()
    {
        Happy();
        // "urban" keeps back and mid but hides Layer3. The unknown "mars" falls back to "flower".
        Send("ChangeBackground", "urban");
        AssertBackground("back", "mid", null, null);
        Send("ChangeBackground", "mars");
        AssertBackground(null, null, null, "flower");

        // The same two names go through the scene-load changer. "urban" keeps its mid layer and
        // "mars" again gives "flower".
        foreach (var (name, expect) in new[] { ("urban", "mid"), ("mars", null) })
        {
            TEPOBJECT.BG_Name = name;
            Application.LoadLevel("sick2");
            Player.Frame();
            if (expect == null) AssertBackground(null, null, null, "flower");
            else AssertBackground("back", expect, null, null);
        }
    }

    [Fact]
    public void J4_SetcolorHex_colours_the_pet_in_coloring_and_in_Scene_loader()
    {
        Happy();
        // A bare object with a coloring component, so SetcolorHex reaches coloring directly rather
        // than going through GOD_object.
        var painter = new GameObject("painter");
        painter.AddComponent<coloring>();
        // The second round has no '#' and an alpha pair: "80" is 128, giving alpha 128/255.
        var rounds = new (Action<string> paint, string hex, Color colour)[]
        {
            (hex => painter.SendMessage("SetcolorHex", hex), "#00FF00", new Color(0, 1, 0, 1)),
            (hex => Send("SetcolorHex", hex), "0000FF80", new Color(0, 0, 1, 128 / 255f)),
        };
        foreach (var (paint, hex, colour) in rounds)
        {
            paint(hex);
            // COLOR keeps the text exactly as sent, with or without '#'.
            Assert.Equal(hex, TEPOBJECT.COLOR);
            Assert.All(Coloured, part => Assert.Equal(colour, Find(part).GetComponent<SpriteRenderer>().color));
            Assert.Equal(new Color(1, 1, 1, 1), Find("tail").GetComponent<SpriteRenderer>().color);
            // The two meshes get the colour through their material's _EmissionColor, not a sprite
            // colour.
            Assert.All(new[] { "neck_GEO", "body_GEO" }, geo => Assert.Equal(colour, Find(geo).GetComponent<Renderer>().material.GetColor("_EmissionColor")));
        }
    }

    /// <summary>
    /// An empty hex leaves the sprites, the emission colour and COLOR as SetIniData set them.
    /// </summary>
    [Fact]
    public void An_empty_colour_changes_nothing()
    {
        Send("SetIniData", "80:cloudy:a:b:true:#112233");
        var painted = Find("HEAD").GetComponent<SpriteRenderer>().color;
        Send("SetcolorHex", "");
        Assert.Equal(painted, Find("HEAD").GetComponent<SpriteRenderer>().color);
        Assert.Equal(painted, Find("body_GEO").GetComponent<Renderer>().material.GetColor("_EmissionColor"));
        Assert.Equal("#112233", TEPOBJECT.COLOR);
    }

    [Fact]
    public void J5_poop_comes_1_in_10_with_moving_flies_and_a_tap_pops_it()
    {
        // The poop shows about one load in ten. The loop alternates 30 and 80 so that "happy" is
        // really loaded again each round, since the same scene isn't reloaded. Missing in all 200
        // rounds has a chance of 0.9^200, about 7e-10.
        Send("ShouldShit", "true");
        var parts = new[] { "poop_texture", "fly_1", "fly_2", "fly_3" };
        for (int tries = 0; tries < 200; tries++)
        {
            Send("LoadScenefromStringHP", "30");
            Send("LoadScenefromStringHP", "80");
            // The flies are shown exactly when the poop is.
            Assert.All(parts, part => Assert.Equal(Shown("poop_texture"), Shown(part)));
            if (Shown("poop_texture")) break;
        }
        Assert.True(Shown("poop_texture"));
        // Flies 1 and 3 must move within a single frame while the poop is shown.
        var flies = new[] { At("fly_1"), At("fly_3") };
        Player.Frame();
        Assert.NotEqual(flies, new[] { At("fly_1"), At("fly_3") });

        // The tap hides all four parts and plays Pops_01. After that, no fly moves.
        Scenes.Tap("poop_texture");
        Assert.All(parts, part => Assert.False(Shown(part)));
        Assert.Equal("Pops_01", Audio.clip.name);
        flies = new[] { At("fly_1"), At("fly_2"), At("fly_3") };
        Player.Frame();
        Assert.Equal(flies, new[] { At("fly_1"), At("fly_2"), At("fly_3") });
    }

    [Fact]
    public void ShouldShit_false_never_shows_poop()
    {
        // ShouldShit is set to true first, so clearing it can be seen. A value that isn't "true",
        // like "maybe", clears it just as "false" does.
        foreach (var value in new[] { "false", "maybe" })
        {
            Send("ShouldShit", "true");
            Send("ShouldShit", value);
            Assert.False(TEPOBJECT.SHOULDSHIT);
        }
        for (int tries = 0; tries < 60; tries++)
        {
            Send("LoadScenefromStringHP", "30");
            Send("LoadScenefromStringHP", "80");
            Assert.False(Shown("poop_texture"));
        }
    }

    [Fact]
    public void J6_happy_taps_react_with_their_weighted_choices_and_release_resets()
    {
        Happy();
        // The choices are drawn by weight, so each part lists every index it may give, for example
        // front_top gives 2 or 4.
        var choices = new[] { ("front_top", new[] { 2, 4 }), ("rear_center", new[] { 2, 4, 9 }), ("tail", new[] { 1, 4, 6, 7 }) };
        foreach (var (part, indexes) in choices)
        {
            Press(part);
            Assert.Contains(Pet.GetInteger("_normalTapIndex"), indexes);
            Assert.True(Pet.GetBool("_isTapped"));
            Release();
            Assert.Equal((0, false), (Pet.GetInteger("_normalTapIndex"), Pet.GetBool("_isTapped")));
        }

        // A body tap either makes three butterflies, or makes none and sets index 5 with
        // _isTapped.
        Press("body_GEO");
        Assert.True(Made().SequenceEqual(new[] { "butterfly", "butterfly", "butterfly" })
            || (Made().Length == 0 && Pet.GetInteger("_normalTapIndex") == 5 && Pet.GetBool("_isTapped")));
        Release();

        int before = Made().Count(m => m == "heart_04");
        // Clearing the clip keeps an earlier sound from passing the check below.
        Audio.clip = null;
        // A head tap either adds one heart, with no clip or a "kiss" clip, or sets index 4 with
        // _isTapped.
        Press("HEAD");
        if (Made().Count(m => m == "heart_04") == before + 1)
            Assert.True(Audio.clip == null || Audio.clip.name.StartsWith("kiss"));
        else
            Assert.Equal((4, true), (Pet.GetInteger("_normalTapIndex"), Pet.GetBool("_isTapped")));
    }

    [Fact]
    public void Happy_taps_do_nothing_outside_the_idle_states_and_release_resets_anyway()
    {
        Happy();
        // The first press sets _isTapped. Playing "jump" then leaves the idle states, so later
        // presses make nothing, yet release still resets.
        Press("front_top");
        Pet.Play("jump");
        foreach (var part in new[] { "HEAD", "body_GEO", "tail" })
        {
            Press(part);
            Assert.Empty(Made());
        }
        Assert.True(Pet.GetBool("_isTapped"));
        Release();
        Assert.Equal((0, false), (Pet.GetInteger("_normalTapIndex"), Pet.GetBool("_isTapped")));
    }

    [Fact]
    public void J7_normal_taps_set_their_animation_with_its_sound_and_release_clears_it()
    {
        // The clip indexes used below point into normal_script's audioClip on GOD_object.
        var clips = Find("GOD_object").GetComponent<normal_script>().audioClip;
        Send("Start_animations");
        Assert.True(Pet.GetBool("start_anim"));

        // Each row gives the part, the Animator bool it sets and the index of the clip it plays.
        foreach (var (part, flag, clip) in new[] { ("front_bottom", "jumpfail", 1), ("rear_top", "surprised", 2), ("neck", "angryatuser", 0), ("tail", "tailgrab_tumblec", 3) })
        {
            Press(part);
            Assert.True(Pet.GetBool(flag));
            Assert.Same(clips[clip], Audio.clip);
            Release();
            Assert.False(Pet.GetBool(flag));
        }
        // Tapping startobject after a reload sets start_anim just as Start_animations does.
        Application.LoadLevel("start");
        Player.Frame();
        Scenes.Tap("startobject");
        Assert.True(Pet.GetBool("start_anim"));
        Scenes.Tap("body_GEO");
        Assert.Same(clips[4], Audio.clip);
        Scenes.Tap("HEAD");
        // The body tap before the head tap has made the three butterflies.
        Assert.Equal(new[] { "butterfly", "butterfly", "butterfly", "heart_04" }, Made());

        // Poop is shown here although the constructor cleared SHOULDSHIT. Its tap hides everything
        // but leaves clip 4 in place, with no Pops_01.
        Assert.True(Shown("poop_texture"));
        Scenes.Tap("poop_texture");
        Assert.All(new[] { "poop_texture", "fly_1", "fly_2", "fly_3" }, part => Assert.False(Shown(part)));
        Assert.Same(clips[4], Audio.clip);
    }

    /// <summary>
    /// Two hearts are still there after two seconds. Tapping one removes only that one.
    /// </summary>
    [Fact]
    public void J8_a_tapped_heart_is_deleted_and_the_others_stay()
    {
        Scenes.Tap("HEAD");
        Scenes.Tap("HEAD");
        Player.Play(2);
        Assert.Equal(2, Made().Length);
        Scenes.Tap(UnityEngine.Object.FindObjectsOfType<delete_hearth>()[0].gameObject);
        Assert.Single(Made());
    }

    [Fact]
    public void J9_sick_pet_stands_while_pressed()
    {
        // HP 30 opens "sick1", where each press sets sickstandtest and each release clears it.
        Send("SetIniData", "30:cloudy:a:b:true:#FFFFFF");
        foreach (var part in new[] { "body_GEO", "HEAD" })
        {
            Press(part);
            Assert.True(Pet.GetBool("sickstandtest"));
            Release();
            Assert.False(Pet.GetBool("sickstandtest"));
        }
    }

    [Fact]
    public void J10_eyes_turn_to_a_tapped_box_and_back_two_seconds_later()
    {
        Happy();
        // By 0.6 s the eyes have switched to eyeblack2, turned to about z 290, which is -70 within
        // -1 to +6 degrees.
        Scenes.Tap("box3");
        Player.Play(0.6f);
        Assert.False(Shown("eyeblack"));
        Assert.True(Shown("eyeblack2"));
        Assert.InRange(Find("eyeblack2").transform.rotation.eulerAngles.z, 360 - 70 - 1, 360 - 70 + 6);
        // By then more than two seconds have passed. eyeblack is back and eyeblack2 is within 6
        // degrees of z 0, since |z - 180| is over 174.
        Player.Play(3.2f);
        Assert.True(Shown("eyeblack"));
        Assert.False(Shown("eyeblack2"));
        Assert.True(Math.Abs(Find("eyeblack2").transform.rotation.eulerAngles.z - 180) > 180 - 6);

        // The second look lasts its 2 s too: the first look's timers are gone.
        Scenes.Tap("box3");
        Player.Play(1.8f);
        Assert.True(Shown("eyeblack2"));
    }

    [Fact]
    public void J11_the_hat_toggles_its_light()
    {
        Happy();
        // The light starts shown, so the first tap hides it and the second shows it again.
        Scenes.Tap("hat");
        Assert.False(Shown("light"));
        Scenes.Tap("hat");
        Assert.True(Shown("light"));
    }

    [Fact]
    public void J12_the_camera_follows_the_tilt_and_Setcamera_zooms()
    {
        Happy();
        var was = At("Main Camera");
        // A tilt of (-0.5, 0.5) moves the camera by (-0.1, +0.1) in one frame. Comparing ToString
        // strings compares rounded values, so small float errors don't fail the check.
        Input.acceleration = new Vector3(-0.5f, 0.5f);
        Player.Frame();
        Assert.Equal(new Vector3(was.x - 0.1f, was.y + 0.1f, was.z).ToString(), At("Main Camera").ToString());
        Send("Setcamera");
        // Setcamera sets the orthographic size to 15.
        Assert.Equal(15, Camera.main.orthographicSize);
    }

    [Fact]
    public void J13_parallax_moves_each_layer_by_its_speed_times_the_tilt()
    {
        Happy();
        // A tilt of (0.2, -0.1) pushes Layer1 opposite to the tilt on both axes. Layer2 and the
        // pet move twice as far.
        Input.acceleration = new Vector3(0.2f, -0.1f);
        Player.Frame();
        var layer1 = At("Layer1");
        Assert.True(layer1.x < 0 && layer1.y > 0);
        Assert.Equal((layer1 * 2).ToString(), At("Layer2").ToString());
        Assert.Equal((layer1 * 2).ToString(), At("zsiri Global_CTRL").ToString());
    }

    [Fact]
    public void Parallax_is_held_within_MaxOffset_and_reads_the_gyro_where_there_is_one()
    {
        Happy();
        // Tilts from 1 to 10 keep Layer3 within x 0 to 1 and y -1 to 0, and in the end reach about
        // (1, -1).
        for (int tilt = 1; tilt <= 10; tilt++)
        {
            Input.acceleration = new Vector3(-tilt, tilt);
            Player.Frame();
            Assert.InRange(At("Layer3").x, 0, 1);
            Assert.InRange(At("Layer3").y, -1, 0);
        }
        Assert.True(At("Layer3").x > 0.99f && At("Layer3").y < -0.99f);

        // Gyroscope support is turned on before a scene load, and the freshly loaded layers are
        // then checked. Zero acceleration leaves Layer1 at the origin.
        SystemInfo.supportsGyroscope = true;
        Send("LoadScenefromStringHP", "30");
        Input.acceleration = Vector3.zero;
        Player.Frame();
        Assert.Equal(Vector3.zero.ToString(), At("Layer1").ToString());
        // Unlike acceleration, a positive gravity y moves the layer down, while x is still
        // inverted.
        Input.gyro.gravity = new Vector3(0.1f, 0.1f);
        Player.Frame();
        Assert.True(At("Layer1").x < 0 && At("Layer1").y < 0);
    }

    [Fact]
    public void J14_OwnSaveScreenShot_saves_a_png_in_the_album()
    {
        // Any file from an earlier run is deleted first, so it can't pass the check. The first
        // four bytes must be the standard PNG signature.
        var file = Path.Combine(Path.GetTempPath(), "Screenshots", "TepScreenshot.png");
        if (File.Exists(file)) File.Delete(file);
        Send("OwnSaveScreenShot");
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(file).Take(4));
    }
}
