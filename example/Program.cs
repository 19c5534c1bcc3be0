// The example: one session of Tep, played the way the Unity player is used. It loads the player's first
// scene, sends the phone app's messages to GOD_object, taps and tilts, runs frames, and after each step
// prints one line ("==") of what the scene shows as the scripts left it. The other lines are the scripts' log.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Scene builders go into Player.Scenes first, because Player.Frame looks up the requested name
// there and throws KeyNotFoundException for a name that is not registered.
Scenes.Register();
Application.LoadLevel("start");
// LoadLevel only records the name. This frame clears the scene and builds "start", and only after
// it can Find see the scene's objects.
Player.Frame();
Show("load the first scene", $"scene {Application.loadedLevelName}, poop {Shown("poop_texture")}");

// Taps on the pet in the first scene (normal_script), then the phone app's start.
foreach (var part in new[] { "startobject", "front_top", "rear_top", "neck", "tail", "HEAD", "body_GEO" })
    Touch(part);
Tap("poop_texture", Poop);
// For a method that takes no parameter, SendMessage drops the value, so null is sent.
Send("Start_animations", null, Animator);

// The pet's data, then the scene by its health.
Send("SetIniData", "75:cloudy:hat:scarf:true:#FF8800",
    () => $"HP {TEPOBJECT.HP}, BG {TEPOBJECT.BG_Name}, clothes {TEPOBJECT.CLOTHES}, audio {TEPOBJECT.ISAUDIO}, colour {TEPOBJECT.COLOR}; scene {Application.loadedLevelName}, {Background()}, HEAD {Colour("HEAD")}");
// Send runs one frame after the message. A scene asked for with Application.LoadLevel is therefore
// already built when its line is printed.
foreach (var hp in new[] { "80", "49", "20", "19", "1", "0", "50" })
    Send("LoadScenefromStringHP", hp, () => $"scene {Application.loadedLevelName}, audio {TEPOBJECT.ISAUDIO}");
Show("the happy scene's first frame (bg_changer.Start)", Background());

// Backgrounds and colour.
foreach (var bg in new[] { "seattle", "urban", "zenland", "piratebay", "nowhere", "turtleland" })
    Send("ChangeBackground", bg, Background);
Send("SetcolorHex", "#3366CC", () => $"HEAD {Colour("HEAD")}, eyelid {Colour("eyelid")}, body_GEO emission {Emission("body_GEO")}");
Send("SetcolorHex", "", () => $"HEAD {Colour("HEAD")}, neck_GEO emission {Emission("neck_GEO")}");

// Taps on the happy pet (new_happy_tap), hearts and butterflies deleted by a tap.
foreach (var part in new[] { "HEAD", "HEAD", "body_GEO", "front_center", "rear_bottom", "tail" })
    Touch(part);
// Animator.Play only sets the state hash that GetCurrentAnimatorStateInfo reports. No frame runs
// here, so the next line shows the flags as the last release left them, and the following press is
// the first frame the scripts see in this state.
Find("zsiri Global_CTRL").GetComponent<Animator>().Play("jump");
Show("the animator leaves its idle states for jump", Animator());
Touch("HEAD");
Find("zsiri Global_CTRL").GetComponent<Animator>().Play("3sec_nothing");
// At 0.02 seconds a frame, two seconds come to about 100 frames, each followed by a 20 ms sleep.
Player.Play(2);
Show("two seconds later", Made());
// First throws InvalidOperationException when no heart or butterfly exists, so this needs the
// press at HEAD just before to have made one.
Scenes.Tap(UnityEngine.Object.FindObjectsOfType<delete_hearth>().First().gameObject);
Show("tap a heart", Made());

// Poop: reloaded until the 1 in 10 comes.
Send("ShouldShit", "true", () => $"should shit {TEPOBJECT.SHOULDSHIT}");
int tries = 0;
// Each pair of loads rebuilds the happy scene from its builder, where poop_texture starts hidden,
// so Find must run again on each pass. The limit of 100 ends the loop, leaving tries at 100, if
// the poop never shows.
for (; tries < 100 && !Find("poop_texture").GetComponent<SpriteRenderer>().enabled; tries++)
{
    Send("LoadScenefromStringHP", "30");
    Send("LoadScenefromStringHP", "80");
}
// The start point is read before the frames run. At splineMove's default speed of 5, a 0.02 s
// frame moves a walking fly 0.1 units, about 2.5 units over the 25 frames of half a second.
var flyAt = Find("fly_1").transform.position;
Player.Play(0.5f);
Show($"happy loaded {tries} times", $"{Poop()}, fly_1 {flyAt} -> {Find("fly_1").transform.position}");
Tap("poop_texture", () => $"{Poop()}, clip {Clip()}");

// Eyes, hat light.
Tap("box3", () => $"eyeblack {Shown("eyeblack")}, eyeblack2 {Shown("eyeblack2")}");
Player.Play(0.6f);
// eulerAngles gives z in [0, 360), so a small turn the other way reads near 360 rather than as a
// negative angle.
Show("half a second later", $"eyeblack {Shown("eyeblack")}, eyeblack2 {Shown("eyeblack2")} at {Find("eyeblack2").transform.rotation.eulerAngles.z:F0} degrees");
Player.Play(3.2f);
Show("two seconds more", $"eyeblack {Shown("eyeblack")}, eyeblack2 {Shown("eyeblack2")} at {Find("eyeblack2").transform.rotation.eulerAngles.z:F0} degrees");
Tap("hat", () => $"light {Shown("light")}");
Tap("hat", () => $"light {Shown("light")}");

// Tilt: camera and parallax, then zoom.
Send("ChangeBackground", "cloudy");
foreach (var tilt in new[] { new Vector3(-0.1f, -0.1f), new Vector3(0.2f, 0.1f), new Vector3(0.9f, 0.9f) })
{
    var cameraWas = Find("Main Camera").transform.position;
    // Input.acceleration stays set after the frame, so each tilt holds for every later frame until
    // the next one replaces it.
    Input.acceleration = tilt;
    Player.Frame();
    Show($"tilt to {tilt}", $"camera {cameraWas} -> {Find("Main Camera").transform.position}, Layer1 {Find("Layer1").transform.position}, Layer3 {Find("Layer3").transform.position}, pet {Find("zsiri Global_CTRL").transform.position}");
}
Send("Setcamera", null, () => $"orthographicSize {Camera.main.orthographicSize}");
// This is set before the reload so that the new scene's scripts, which start in the frame that
// builds it, already see a gyroscope.
SystemInfo.supportsGyroscope = true;
Send("LoadScenefromStringHP", "30");
Input.gyro.gravity = new Vector3(0.3f, -0.2f);
Player.Frame();
Show("a phone with a gyroscope, gravity tilted", $"gyro on {Input.gyro.enabled}, Layer2 {Find("Layer2").transform.position}");

// The sick pet, the screenshot, the end.
Player.Press(Scenes.Aim(Find("body_GEO")));
Show("press body_GEO in sick1", Animator());
// The press left Input.mousePosition at body_GEO's screen point, so the release lands on the same
// spot.
Player.Release(Input.mousePosition);
Show("release", Animator());
Send("OwnSaveScreenShot", null, () =>
{
    var file = Path.Combine(Path.GetTempPath(), "Screenshots", "TepScreenshot.png");
    // FileInfo.Length throws FileNotFoundException if nothing was written there. This lambda runs
    // outside Player.Run, so that exception ends the example.
    return $"{file}: {new FileInfo(file).Length} bytes";
});
Send("LoadScenefromStringHP", "0", () => $"scene {Application.loadedLevelName}");

// GameObject.Find gives null for a name not in the scene, and every helper below dereferences the
// result, so a missing object throws NullReferenceException.
static GameObject Find(string name) => GameObject.Find(name);

static void Show(string step, string result) => Console.WriteLine($"== {step}: {result}");

// The result is read only after the frame, so it reflects both the message and one round of Start,
// Update and coroutines.
static void Send(string message, object value, Func<string> result = null)
{
    Find("GOD_object").SendMessage(message, value);
    Player.Frame();
    if (result != null) Show($"send {message}({value})", result());
}

static void Tap(string name, Func<string> result)
{
    Scenes.Tap(name);
    Show($"tap {name}", result());
}

// A press, what it did, a release, what stays.
static void Touch(string part)
{
    // Player.Press sets the pressed flag for one frame only, so the next line reports what that
    // single pressed frame did.
    Player.Press(Scenes.Aim(Find(part)));
    Show($"press {part}", $"{Animator()}; clip {Clip()}; {Made()}");
    Player.Release(Input.mousePosition);
    Show($"release {part}", Animator());
}

// GetComponent<Renderer> also finds a SpriteRenderer, since SpriteRenderer derives from Renderer.
static string Shown(string name) => Find(name).GetComponent<Renderer>().enabled ? "shown" : "hidden";

static string Poop() => $"poop {Shown("poop_texture")}, flies {Shown("fly_1")} {Shown("fly_2")} {Shown("fly_3")}";

static string Animator()
{
    var animator = Find("zsiri Global_CTRL").GetComponent<Animator>();
    var flags = new[] { "start_anim", "jumpfail", "surprised", "angryatuser", "tailgrab_tumblec", "sickstandtest", "_isTapped" };
    // Only flags set to true are listed. A flag never set reads false, and _normalTapIndex reads 0
    // until it is set.
    return "animator " + string.Join(" ", flags.Where(animator.GetBool)) + $" _normalTapIndex={animator.GetInteger("_normalTapIndex")}";
}

static string Clip()
{
    var audio = Find("GOD_object").GetComponent<AudioSource>();
    return audio.isPlaying ? audio.clip?.name ?? "null" : "none";
}

// A null sprite joins as an empty string, leaving a double space.
static string Made() => "hearts and butterflies: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<delete_hearth>()
    .Select(made => made.gameObject.GetComponent<SpriteRenderer>().sprite?.name));

static string Colour(string name) => Find(name).GetComponent<SpriteRenderer>().color.ToString();

static string Emission(string name) => Find(name).GetComponent<Renderer>().material.GetColor("_EmissionColor").ToString();

static string Background()
{
    var layers = Enumerable.Range(1, 3).Select(i => Find("Layer" + i))
        .Select(l => $"{l.name} {l.GetComponent<SpriteRenderer>().sprite?.name} {Shown(l.name)} parallax {l.GetComponent<ownParallax>().enabled}");
    var fix = Find("fix_bg").GetComponent<SpriteRenderer>();
    return string.Join(", ", layers) + $", fix_bg {fix.sprite?.name} {Shown("fix_bg")}, pet parallax {Find("zsiri Global_CTRL").GetComponent<ownParallax>().enabled}";
}
