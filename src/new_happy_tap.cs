/*
 * Turns a tap on the pet's named body colliders into a weighted random reaction, either an
 * animator tap index or a spawned sprite effect. Update reads the layer 0 state of the Animator on
 * "zsiri Global_CTRL" and acts only while it is in one of six resting states, which are hashed
 * once into the fields below. A press casts a 2D ray from the main camera and picks an outcome
 * from the name of the object it hits. A release always writes _normalTapIndex back to 0 and
 * _isTapped to false. Addbutterfly and AddHearts spawn sprites that follow waypoint paths, and
 * PlaySound sends clips to the AudioSource on "GOD_object".
 */
using SWS;
using System;
using UnityEngine;
using WeightedRandomization;

public class new_happy_tap : MonoBehaviour
{
    /// <summary>
    /// Heart sprite that AddHearts loads on its first call; later hearts reuse it without calling
    /// Resources.Load again.
    /// </summary>
    Sprite _hearth;

    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// State names are hashed once so Update can compare them with AnimatorStateInfo.shortNameHash
    /// as plain ints. A name that matches no state in the controller never matches, and taps are
    /// then ignored while the animator is in that state.
    /// </summary>
    private int blink2State = Animator.StringToHash("2015_03_24__1bBlink2");
    private int earMovingState = Animator.StringToHash("2015_03_24__1cEarmoving");
    private int tailMovingState = Animator.StringToHash("2015_03_24__1dTailmoving");
    private int blink1State = Animator.StringToHash("2015_03_24__1bBlink1");
    private int nothingState = Animator.StringToHash("3sec_nothing");
    private int idleEmptyState = Animator.StringToHash("IDLE_EMPTY");

    /// <summary>
    /// Spawns three butterflies, one on each of the paths "fart1", "fart2" and "fart3", and starts
    /// them moving. Each object gets its own splineMove, so the three run independently. All three
    /// path names have to be registered in WaypointManager.Paths by the time this runs.
    /// </summary>
    void Addbutterfly()
    {
        GameObject butterfly1 = new GameObject();
        GameObject butterfly2 = new GameObject();
        GameObject butterfly3 = new GameObject();
        
        // The sound starts before the sprites are built; PlaySound checks TEPOBJECT.ISAUDIO again
        // on its own.
        if (TEPOBJECT.ISAUDIO)
        {
            AudioClip ClipButterfly = Resources.Load("soundeffect/ppp", typeof(AudioClip)) as AudioClip;
            PlaySound(ClipButterfly);
        }

        //Pillangott hagyó effekt, amely jelenleg 3 pillangót rak le
        butterfly1.AddComponent<SpriteRenderer>();
        // The "as Sprite" cast gives null if backgrounds/butterfly is not found under a Resources
        // folder, and the butterfly then renders nothing.
        butterfly1.GetComponent<SpriteRenderer>().sprite = Resources.Load("backgrounds/butterfly", typeof(Sprite)) as Sprite;
        butterfly2.AddComponent<SpriteRenderer>();
        butterfly2.GetComponent<SpriteRenderer>().sprite = Resources.Load("backgrounds/butterfly", typeof(Sprite)) as Sprite;
        butterfly3.AddComponent<SpriteRenderer>();
        butterfly3.GetComponent<SpriteRenderer>().sprite = Resources.Load("backgrounds/butterfly", typeof(Sprite)) as Sprite;

        // 0.3 draws each sprite at 30% of its imported size on every axis.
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
        // new GameObject() puts the object at the world origin, so it is moved to the first point
        // of its path before StartMove to begin where the path begins.
        butterfly1.transform.position = WaypointManager.Paths["fart1"].GetPathPoints(false)[0];
        spline2.pathContainer = WaypointManager.Paths["fart2"];
        butterfly2.transform.position = WaypointManager.Paths["fart2"].GetPathPoints(false)[0];
        spline3.pathContainer = WaypointManager.Paths["fart3"];
        butterfly3.transform.position = WaypointManager.Paths["fart3"].GetPathPoints(false)[0];
        // The BoxCollider2D is added after the sprite is assigned, so Unity sizes it to the
        // sprite's bounds. Spawned objects keep the default name "New Game Object", so a tap on
        // them reaches Update's switch and falls through to default.
        butterfly1.AddComponent<BoxCollider2D>();
        butterfly1.AddComponent<delete_hearth>();
        butterfly2.AddComponent<BoxCollider2D>();
        butterfly2.AddComponent<delete_hearth>();
        butterfly3.AddComponent<BoxCollider2D>();
        butterfly3.AddComponent<delete_hearth>();

        // Movement starts only after path, position and components are all in place.
        spline.StartMove();
        spline2.StartMove();
        spline3.StartMove();
    }
    //Szívek effekt
    void AddHearts()
    {
        // Spawns one heart on a random path and starts it moving. Every head outcome except key 5
        // calls this once per tap.
        GameObject heart = new GameObject();
        heart.AddComponent<SpriteRenderer>();
        // Lazy load: only the first heart pays for Resources.Load, because the sprite is then kept
        // in _hearth.
        if (_hearth == null)
        {
            _hearth = Resources.Load("backgrounds/heart_04", typeof(Sprite)) as Sprite;
        }
        heart.GetComponent<SpriteRenderer>().sprite = _hearth;


        heart.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        splineMove spline = heart.AddComponent<splineMove>();
        spline.pathMode = DG.Tweening.PathMode.Full3D;
        // Random.Range with int arguments excludes the upper bound, so random runs from 1 to 11
        // and the path is "test1" through "test11"; for example, 7 selects "test7". The same key
        // sets both the container and the start point, so the heart starts on the path it follows.
        int random = UnityEngine.Random.Range(1, 12);
        spline.pathContainer = WaypointManager.Paths["test" + random.ToString()];
        heart.transform.position = WaypointManager.Paths["test" + random.ToString()].GetPathPoints(false)[0];
        //szivecske nemtés máshonnan
        heart.AddComponent<BoxCollider2D>();
        heart.AddComponent<delete_hearth>();
        spline.StartMove();
    }
    /// <summary>
    /// Puts the clip on the single AudioSource of "GOD_object" and plays it, so a new sound cuts
    /// off whatever that source was playing. Nothing plays when TEPOBJECT.ISAUDIO is false.
    /// </summary>
    private void PlaySound(AudioClip audioClip)
    {
        if (TEPOBJECT.ISAUDIO)
        {
            // The object is looked up by name on every call.
            AudioSource audio = GameObject.Find("GOD_object").GetComponent<AudioSource>();
            audio.clip = audioClip;
            audio.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Press and release are checked separately, so in a frame that has both, the press
        // handling runs first and the reset below follows it at once.
        if (Input.GetMouseButtonDown(0))
        {
            // The animator is looked up by name on each press rather than kept in a field.
            Animator _animator = GameObject.Find("zsiri Global_CTRL").GetComponent<Animator>();
            AnimatorStateInfo info = _animator.GetCurrentAnimatorStateInfo(0);
            // Taps count only while layer 0 is in one of these six states; in any other state the
            // press is dropped, though the release reset below still runs.
            if (info.shortNameHash == blink2State
                || info.shortNameHash == earMovingState
                || info.shortNameHash == tailMovingState
                || info.shortNameHash == blink1State
                || info.shortNameHash == nothingState
                || info.shortNameHash == idleEmptyState)
            {
                // Casts from the camera through the touch point. Physics2D.Raycast reports the
                // first 2D collider on that line, and hit.collider is null when nothing is hit.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
                if (hit.collider != null)
                {
                    GameObject NormalAnimObject = hit.transform.gameObject;
                    // Only objects that carry a BoxCollider2D go on. The object's name, not the
                    // collider itself, chooses the branch.
                    BoxCollider2D col = NormalAnimObject.GetComponent<BoxCollider2D>();
                    if (col != null)
                    {
                        string presentCollider = col.name;
                        // Names are lower-cased before matching, so "Head" and "HEAD" both reach
                        // the head case. Names not listed fall to default and do nothing.
                        switch (presentCollider.ToLower())
                        {
                            case "body_geo":
                                //Fonto pillangót hagyó effekt, amely nagyon ritkán történik.
                                //Arra lesz jó, hogy a játékosba új élményt sugalljuk.
                                WeightedRandomizer<int> NEWeffectBody = new WeightedRandomizer<int>();
                                // The weights 0.85 and 0.15 add up to 1. Key 0 plays the tap
                                // animation with index 5, while key 1 spawns butterflies and
                                // leaves the animator untouched.
                                NEWeffectBody.AddOrUpdateWeight(0, 0.85f);
                                NEWeffectBody.AddOrUpdateWeight(1, 0.15f);
                                int NEWvalueBody = NEWeffectBody.GetNext();
                                if (NEWvalueBody == 0)
                                {
                                    // Every tap index this class writes is non-zero, and 0 is the
                                    // value the release handler writes back.
                                    _animator.SetInteger("_normalTapIndex", 5);
                                    _animator.SetBool("_isTapped", true);
                                }
                                else if (NEWvalueBody == 1)
                                {
                                    Addbutterfly();
                                }
                                break;
                            case "head":
                                //Strelka kiss[hearths] effects

                                WeightedRandomizer<int> NEWeffectHead = new WeightedRandomizer<int>();

                                // The weights add up to 1 (0.795 + 4 × 0.05 + 0.005). Key 0 gives
                                // silent hearts, keys 1 to 4 each add one kiss sound to the
                                // hearts, and key 5 skips the hearts and sets tap index 4.
                                NEWeffectHead.AddOrUpdateWeight(0, 0.795f);
                                NEWeffectHead.AddOrUpdateWeight(1, 0.05f);
                                NEWeffectHead.AddOrUpdateWeight(2, 0.05f);
                                NEWeffectHead.AddOrUpdateWeight(3, 0.05f);
                                NEWeffectHead.AddOrUpdateWeight(4, 0.05f);
                                NEWeffectHead.AddOrUpdateWeight(5, 0.005f);
                                int NEWvalueHead = NEWeffectHead.GetNext();

                                switch (NEWvalueHead)
                                {
                                    case 0:
                                        AddHearts();
                                        break;
                                    case 1:
                                        if (TEPOBJECT.ISAUDIO)
                                        {
                                            // The clip is loaded from Resources on every kiss; the
                                            // ISAUDIO check here also skips the load when audio is
                                            // off.
                                            AudioClip ClipKiss = Resources.Load("soundeffect/kiss", typeof(AudioClip)) as AudioClip;
                                            PlaySound(ClipKiss);

                                        }
                                        AddHearts();
                                        break;
                                    case 2:
                                        if (TEPOBJECT.ISAUDIO)
                                        {
                                            AudioClip ClipKissLong = Resources.Load("soundeffect/kiss_long", typeof(AudioClip)) as AudioClip;
                                            PlaySound(ClipKissLong);


                                        }
                                        AddHearts();
                                        break;
                                    case 3:
                                        if (TEPOBJECT.ISAUDIO)
                                        {
                                            AudioClip ClipKissMiddle = Resources.Load("soundeffect/kiss_middle", typeof(AudioClip)) as AudioClip;
                                            PlaySound(ClipKissMiddle);
                                        }
                                        AddHearts();
                                        break;
                                    case 4:
                                        if (TEPOBJECT.ISAUDIO)
                                        {
                                            AudioClip ClipKissSimple = Resources.Load("soundeffect/kiss_simple", typeof(AudioClip)) as AudioClip;
                                            PlaySound(ClipKissSimple);
                                        }
                                        AddHearts();
                                        break;
                                    case 5:
                                        // The rarest head outcome, at weight 0.005: no hearts and
                                        // no sound, only the animator parameters.
                                        _animator.SetInteger("_normalTapIndex", 4);
                                        _animator.SetBool("_isTapped", true);
                                        break;
                                    default:
                                        break;
                                }

                                break;
                            case "front_top":
                                //Strelka_front_top [surprised_lookaround]/[hat_sateban]

                                WeightedRandomizer<int> NEWfrontTop = new WeightedRandomizer<int>();
                                // The drawn key goes straight into _normalTapIndex, with 2
                                // carrying 0.8 of the weight and 4 carrying 0.2. The front_center
                                // and front_bottom cases below repeat this table.
                                NEWfrontTop.AddOrUpdateWeight(2, 0.8f);
                                NEWfrontTop.AddOrUpdateWeight(4, 0.2f);
                                _animator.SetInteger("_normalTapIndex", NEWfrontTop.GetNext());
                                _animator.SetBool("_isTapped", true);
                                break;
                            case "front_center":
                                //Strelka_front_center [surprised_lookaround]/[hat_sateban]

                                WeightedRandomizer<int> NEWfrontCenter = new WeightedRandomizer<int>();
                                NEWfrontCenter.AddOrUpdateWeight(2, 0.8f);
                                NEWfrontCenter.AddOrUpdateWeight(4, 0.2f);
                                _animator.SetInteger("_normalTapIndex", NEWfrontCenter.GetNext());
                                _animator.SetBool("_isTapped", true);
                                break;
                            case "front_bottom":
                                //Strelka_front_lower
                                //[surprised_lookaround]/[hat_sateban]

                                WeightedRandomizer<int> NEWfrontBottom = new WeightedRandomizer<int>();
                                NEWfrontBottom.AddOrUpdateWeight(2, 0.8f);
                                NEWfrontBottom.AddOrUpdateWeight(4, 0.2f);
                                _animator.SetInteger("_normalTapIndex", NEWfrontBottom.GetNext());
                                _animator.SetBool("_isTapped", true);
                                break;
                            case "rear_top":
                                //Strelka_rear_top [surprised]/[default_nothing]/[sick_tailpull_tumble_b]

                                WeightedRandomizer<int> NEWrearTop = new WeightedRandomizer<int>();

                                // Rear hits draw index 2, 4 or 9 with weights 0.2, 0.3 and 0.5,
                                // and the same table is used in all three rear cases.
                                NEWrearTop.AddOrUpdateWeight(2, 0.2f);
                                NEWrearTop.AddOrUpdateWeight(4, 0.3f);
                                NEWrearTop.AddOrUpdateWeight(9, 0.5f);
                                _animator.SetInteger("_normalTapIndex", NEWrearTop.GetNext());
                                _animator.SetBool("_isTapped", true);
                                break;
                            case "rear_center":
                                //Strelka_rear_center [surprised]/[default_nothing]/[sick_tailpull_tumble_b]
                                //akt[2,4,9]
                                //w[20,30,50]

                                WeightedRandomizer<int> NEWrearCenter = new WeightedRandomizer<int>();

                                NEWrearCenter.AddOrUpdateWeight(2, 0.2f);
                                NEWrearCenter.AddOrUpdateWeight(4, 0.3f);
                                NEWrearCenter.AddOrUpdateWeight(9, 0.5f);
                                _animator.SetInteger("_normalTapIndex", NEWrearCenter.GetNext());
                                _animator.SetBool("_isTapped", true);
                                break;
                            case "rear_bottom":
                                //Strelka_rear_bottom [surprised]/[default_nothing]/[sick_tailpull_tumble_b]
                                //akt[2,4,9]
                                //w[20,30,50]

                                WeightedRandomizer<int> NEWrearBottom = new WeightedRandomizer<int>();

                                NEWrearBottom.AddOrUpdateWeight(2, 0.2f);
                                NEWrearBottom.AddOrUpdateWeight(4, 0.3f);
                                NEWrearBottom.AddOrUpdateWeight(9, 0.5f);
                                _animator.SetInteger("_normalTapIndex", NEWrearBottom.GetNext());
                                _animator.SetBool("_isTapped", true);
                                break;
                            case "tail":
                                //Strelka_tail [surprised_lookaround]/[bodytwist_lookaround2]/[tailgrab_tumblec]/
                                //[angryatsquiggles]
                                //akt[1,4,6,7]
                                //w[50,10,15,25]

                                WeightedRandomizer<int> NEWtail = new WeightedRandomizer<int>();

                                // The tail weights 0.5, 0.1, 0.15 and 0.25 add up to 1, so index 1
                                // comes up about half the time.
                                NEWtail.AddOrUpdateWeight(1, 0.5f);
                                NEWtail.AddOrUpdateWeight(4, 0.1f);
                                NEWtail.AddOrUpdateWeight(6, 0.15f);
                                NEWtail.AddOrUpdateWeight(7, 0.25f);
                                _animator.SetInteger("_normalTapIndex", NEWtail.GetNext());
                                _animator.SetBool("_isTapped", true);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

        }
        // Runs on every release, whatever the animator state. The tap index and flag set by a
        // press therefore last only while the button or finger is held.
        if (Input.GetMouseButtonUp(0))
        {
            Animator _animator = GameObject.Find("zsiri Global_CTRL").GetComponent<Animator>();
            _animator.SetInteger("_normalTapIndex", 0);
            _animator.SetBool("_isTapped", false);
        }
    }
}
