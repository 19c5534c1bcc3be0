/*
 * Moves the app between the Unity scenes "happy", "sick1", "sick2" and "dead" according to an HP
 * value. When the target scene is already loaded, it re-skins the character and background in
 * place instead of reloading. Settings arrive as one colon-separated string in SetIniData, are
 * kept in the static TEPOBJECT properties, and then drive LoadScenefromHP. A freshly loaded scene
 * gets its own Scene_loader, so Start reads TEPOBJECT again to reapply the colour and, in "happy",
 * to roll for the poop effect. SetcolorHex, ChangeBackground and AddShit find objects by fixed
 * GameObject names, so those objects must be active in the current scene.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Scene_loader : MonoBehaviour {
	static Dictionary<string, int> aw;
    // Use this for initialization

    void Start()
    {
        // The poop roll runs only in the "happy" scene and only while SHOULDSHIT is set; AddShit
        // then makes its own weighted random choice, so the effect may still not appear.
        if (Application.loadedLevelName == "happy" && TEPOBJECT.SHOULDSHIT)
        {
            AddShit();
        }
        //the scene loaded by LoadScenefromHP takes the colour (bg_changer takes the background)
        if (TEPOBJECT.COLOR != null && Application.loadedLevelName != "dead")
        {
            SetcolorHex (TEPOBJECT.COLOR);
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
	//Set Data from string
	//Format: "HP:BG_Name:Status:Action:Audio:Color"
	public void SetIniData(string input){
		
		//Parse data
		string [] splitedstring = input.Split (':');
		// The input needs at least six fields, or indexing throws IndexOutOfRangeException; a
		// non-numeric first field makes Convert.ToInt32 throw. For example,
		// "75:cloudy:a:b:true:FF8800" gives HP 75, BG_Name "cloudy", CLOTHES "a:b", ISAUDIO true
		// and COLOR "FF8800", and then routes to the happy scene.
		TEPOBJECT.HP = System.Convert.ToInt32 (splitedstring[0]);
		TEPOBJECT.BG_Name = splitedstring [1];
		// Status and Action were separated by the Split on ':', so they are joined again into one
		// CLOTHES value.
		TEPOBJECT.CLOTHES = splitedstring [2]+":"+splitedstring[3];

        bool isaudio = true;
		// TryParse always writes its out value, so the initial true is replaced; any text that is
		// not a boolean leaves isaudio false.
		bool.TryParse (splitedstring [4], out isaudio);

        TEPOBJECT.ISAUDIO = isaudio;


        // Every field is stored before LoadScenefromHP, so the Start of a newly loaded scene can
        // read the colour.
        TEPOBJECT.COLOR = splitedstring [5];
		//load scene from
		LoadScenefromHP (TEPOBJECT.HP);

    }


	/////////////////////////////////////////////
	//LOAD SCENE METHODS
	////////////////////////////////////////////
	//Load scene from string HP
	public void LoadScenefromStringHP(string hp){
		// Audio is switched on every time this entry point is used, regardless of what SetIniData
		// stored. A null or non-numeric hp makes Int32.Parse throw before any scene change.
		TEPOBJECT.ISAUDIO = true;
        Debug.Log ("_LoadScenefromStringHP hp:" + Int32.Parse (hp));
		LoadScenefromHP (Int32.Parse(hp));
	}

	/// <summary>
	/// Routing uses strict thresholds: above 49 is happy, 20 to 49 is sick1, 1 to 19 is sick2, and
	/// 0 or below is dead. For example, 50 gives happy, 20 gives sick1, 19 gives sick2 and 0 gives
	/// dead.
	/// </summary>
	public void LoadScenefromHP(int _tephp){
        Debug.Log ("LoadScenefromHP hp:" +_tephp);
        if (_tephp > 49) { //Happy
			// If the target scene is already active, reloading would reset it. Instead, the stored
			// background and colour are applied to the existing objects.
			if (Application.loadedLevelName == "happy") {
                Debug.Log ("No reload happy");
				ChangeBackground (TEPOBJECT.BG_Name);


				SetcolorHex (TEPOBJECT.COLOR);
			} else {
                Debug.Log ("Load Happy");
				Application.LoadLevel ("happy");
			}

		} else if (_tephp > 19) { //Sick
			if (Application.loadedLevelName == "sick1") {
                Debug.Log ("No reload sick1");
				ChangeBackground (TEPOBJECT.BG_Name);
				SetcolorHex (TEPOBJECT.COLOR);
			} else {
                Debug.Log ("Load sick1");
				Application.LoadLevel ("sick1");
			}
		} else if (_tephp > 0) { //very Sick
			if (Application.loadedLevelName != "sick2") {
                Debug.Log ("Load sick2");
                Application.LoadLevel ("sick2");
			} else {
                Debug.Log("No reload sick2");
                ChangeBackground (TEPOBJECT.BG_Name);
				SetcolorHex (TEPOBJECT.COLOR);
			}
                
		} 
		else { //Dead
			// The dead branch only loads the scene. It applies no background or colour, even when
			// the dead scene is already active.
			if(Application.loadedLevelName != "dead")
            {
                Debug.Log("Dead");
                Application.LoadLevel("dead");
            }
		}
	}



	///////////////////////////////////////////////
	//Background change method
	///////////////////////////////////////////////
	//Set background char color
	void SetcolorHex(string hexa){
        Debug.Log("SetcolorHex: " + hexa);
        // Starts as the default all-zero Color; TryParseHexString overwrites it through its out
        // parameter.
        Color colorReal = new Color();

		// An empty string skips everything, including saving to COLOR.
		if (hexa != string.Empty) {
			Color.TryParseHexString (hexa, out colorReal);
			// Saving the text here lets a later scene load reapply the same tint from Start or
			// LoadScenefromHP.
			TEPOBJECT.COLOR = hexa;
		
			// GameObject.Find matches only active objects with this exact name. If none is found,
			// the GetComponentsInChildren call throws NullReferenceException.
			SpriteRenderer[] renderers = GameObject.Find ("zsiri Global_CTRL").GetComponentsInChildren<SpriteRenderer> ();

			foreach (SpriteRenderer renderer in renderers) {
				// Only sprites whose names appear in this list are tinted; other children of the
				// root keep their colour.
				if (renderer.name == "HEAD" || 
					renderer.name == "earright" || 
					renderer.name == "earleft" ||
					renderer.name == "front_center" ||
					renderer.name == "front_top" ||
					renderer.name == "frontback_top" ||
					renderer.name == "frontback_center" ||
					renderer.name == "front_center" ||
					renderer.name == "front_top" ||

					renderer.name == "rear_center" ||
					renderer.name == "rear_top" ||
					renderer.name == "rearback_top" ||
					renderer.name == "rearback_center" ||

					renderer.name == "front_center" ||
					renderer.name == "front_top" ||

					renderer.name == "eyelid" ||
					renderer.name == "eyelid_low") {
					renderer.color = colorReal;
				}
			}

            // Neck and body are not sprites, so the tint goes into each material's _EmissionColor.
            // Reading Renderer.material gives each renderer its own material instance, so objects
            // sharing the original material are left unchanged.
            Renderer neck = GameObject.Find("neck_GEO").GetComponent<Renderer>();
            Renderer Body = GameObject.Find("body_GEO").GetComponent<Renderer>();

            neck.material.SetColor("_EmissionColor", colorReal);
            Body.material.SetColor("_EmissionColor", colorReal);

        }
		
	}
	//////////////////////
	///           BG
	//////////////////////
	public void ChangeBackground(string bgname){
		// Each case either loads up to three parallax sprites into Layer1 to Layer3 from
		// backgrounds/paralax/<name>/back, mid and front and hides fix_bg, or hides the layers and
		// shows one flat sprite on fix_bg. ISPARALAX records which of the two modes is active.
		Debug.Log ("ChangeBackground: " + bgname);
		GameObject fixbg = GameObject.Find ("fix_bg");

		// The name is stored exactly as given, while matching uses a lower-cased copy. For
		// example, "Cloudy" is stored as "Cloudy" but selects the cloudy case. A null name throws
		// at ToLower below.
		TEPOBJECT.BG_Name = bgname;
		switch (bgname.ToLower ()) {
		case "cloudy":
			GameObject backly1_cloudy = GameObject.Find ("Layer1");
			GameObject backly2_cloudy = GameObject.Find ("Layer2");
			GameObject backly3_cloudy = GameObject.Find ("Layer3");

			// Resources.Load returns null for a path that has no asset, and the renderer then
			// shows no sprite.
			backly1_cloudy.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/back", typeof(Sprite)) as Sprite;
			backly2_cloudy.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/mid", typeof(Sprite)) as Sprite;
			backly3_cloudy.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/front", typeof(Sprite)) as Sprite;


			backly1_cloudy.GetComponent<SpriteRenderer> ().enabled = true;
			backly2_cloudy.GetComponent<SpriteRenderer> ().enabled = true;
			backly3_cloudy.GetComponent<SpriteRenderer> ().enabled = true;

			TEPOBJECT.ISPARALAX = true;

			backly1_cloudy.GetComponent<ownParallax> ().enabled = true;
			backly2_cloudy.GetComponent<ownParallax> ().enabled = true;
			backly3_cloudy.GetComponent<ownParallax> ().enabled = true;

			// The ownParallax on the character root is switched together with the layers, so it
			// runs only while a parallax background is shown.
			GameObject.Find ("zsiri Global_CTRL").GetComponent<ownParallax> ().enabled = true;

			fixbg.GetComponent<SpriteRenderer> ().enabled = false;
			break;
		// Flat background: the parallax layers and their scrolling are switched off, and one image
		// is shown on fix_bg.
		case "flower":
			GameObject backly1_flower = GameObject.Find ("Layer1");
			GameObject backly2_flower = GameObject.Find ("Layer2");
			GameObject backly3_flower = GameObject.Find ("Layer3");

			backly1_flower.GetComponent<SpriteRenderer> ().enabled = false;
			backly2_flower.GetComponent<SpriteRenderer> ().enabled = false;
			backly3_flower.GetComponent<SpriteRenderer> ().enabled = false;

			TEPOBJECT.ISPARALAX = false;

			backly1_flower.GetComponent<ownParallax> ().enabled = false;
			backly2_flower.GetComponent<ownParallax> ().enabled = false;
			backly3_flower.GetComponent<ownParallax> ().enabled = false;

			GameObject.Find ("zsiri Global_CTRL").GetComponent<ownParallax> ().enabled = false;
			fixbg.GetComponent<SpriteRenderer> ().enabled = true;
			fixbg.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/flower", typeof(Sprite)) as Sprite;

			break;
		case "seattle":
			GameObject backly1_seattle = GameObject.Find ("Layer1");
			GameObject backly2_seattle = GameObject.Find ("Layer2");
			GameObject backly3_seattle = GameObject.Find ("Layer3");

			backly1_seattle.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/back", typeof(Sprite)) as Sprite;
			backly2_seattle.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/mid", typeof(Sprite)) as Sprite;
			backly3_seattle.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/front", typeof(Sprite)) as Sprite;


			backly1_seattle.GetComponent<SpriteRenderer> ().enabled = true;
			backly2_seattle.GetComponent<SpriteRenderer> ().enabled = true;
			backly3_seattle.GetComponent<SpriteRenderer> ().enabled = true;

			TEPOBJECT.ISPARALAX = true;

			backly1_seattle.GetComponent<ownParallax> ().enabled = true;
			backly2_seattle.GetComponent<ownParallax> ().enabled = true;
			backly3_seattle.GetComponent<ownParallax> ().enabled = true;

			GameObject.Find ("zsiri Global_CTRL").GetComponent<ownParallax> ().enabled = true;

			fixbg.GetComponent<SpriteRenderer> ().enabled = false;
			break;
		case "turtleland":
			GameObject backly1_turtleland = GameObject.Find ("Layer1");
			GameObject backly2_turtleland = GameObject.Find ("Layer2");
			GameObject backly3_turtleland = GameObject.Find ("Layer3");

			backly1_turtleland.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/back", typeof(Sprite)) as Sprite;
			backly2_turtleland.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/mid", typeof(Sprite)) as Sprite;
			backly3_turtleland.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/front", typeof(Sprite)) as Sprite;


			backly1_turtleland.GetComponent<SpriteRenderer> ().enabled = true;
			backly2_turtleland.GetComponent<SpriteRenderer> ().enabled = true;
			backly3_turtleland.GetComponent<SpriteRenderer> ().enabled = true;

			TEPOBJECT.ISPARALAX = true;

			backly1_turtleland.GetComponent<ownParallax> ().enabled = true;
			backly2_turtleland.GetComponent<ownParallax> ().enabled = true;
			backly3_turtleland.GetComponent<ownParallax> ().enabled = true;

			GameObject.Find ("zsiri Global_CTRL").GetComponent<ownParallax> ().enabled = true;

			fixbg.GetComponent<SpriteRenderer> ().enabled = false;
			break;
		case "universe":
			GameObject backly1_universe = GameObject.Find ("Layer1");
			GameObject backly2_universe = GameObject.Find ("Layer2");
			GameObject backly3_universe = GameObject.Find ("Layer3");

			backly1_universe.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/back", typeof(Sprite)) as Sprite;
			backly2_universe.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/mid", typeof(Sprite)) as Sprite;
			backly3_universe.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/front", typeof(Sprite)) as Sprite;


			backly1_universe.GetComponent<SpriteRenderer> ().enabled = true;
			backly2_universe.GetComponent<SpriteRenderer> ().enabled = true;
			backly3_universe.GetComponent<SpriteRenderer> ().enabled = true;

			TEPOBJECT.ISPARALAX = true;

			backly1_universe.GetComponent<ownParallax> ().enabled = true;
			backly2_universe.GetComponent<ownParallax> ().enabled = true;
			backly3_universe.GetComponent<ownParallax> ().enabled = true;

			GameObject.Find ("zsiri Global_CTRL").GetComponent<ownParallax> ().enabled = true;

			fixbg.GetComponent<SpriteRenderer> ().enabled = false;
			break;
		// Urban loads only back and mid sprites; Layer3 is hidden and its parallax is disabled,
		// while the other two layers scroll.
		case "urban":
			GameObject backly1_urban = GameObject.Find ("Layer1");
			GameObject backly2_urban = GameObject.Find ("Layer2");
			GameObject backly3_urban = GameObject.Find ("Layer3");

			backly1_urban.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/back", typeof(Sprite)) as Sprite;
			backly2_urban.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/paralax/" + bgname.ToLower () + "/mid", typeof(Sprite)) as Sprite;


			backly1_urban.GetComponent<SpriteRenderer> ().enabled = true;
			backly2_urban.GetComponent<SpriteRenderer> ().enabled = true;
			backly3_urban.GetComponent<SpriteRenderer> ().enabled = false;

			TEPOBJECT.ISPARALAX = true;

			backly1_urban.GetComponent<ownParallax> ().enabled = true;
			backly2_urban.GetComponent<ownParallax> ().enabled = true;
			backly3_urban.GetComponent<ownParallax> ().enabled = false;

			GameObject.Find ("zsiri Global_CTRL").GetComponent<ownParallax> ().enabled = true;

			fixbg.GetComponent<SpriteRenderer> ().enabled = false;
			break;
		// Flat background using the zenland image.
		case "zenland":
			GameObject backly1_zenland = GameObject.Find ("Layer1");
			GameObject backly2_zenland = GameObject.Find ("Layer2");
			GameObject backly3_zenland = GameObject.Find ("Layer3");

			backly1_zenland.GetComponent<SpriteRenderer> ().enabled = false;
			backly2_zenland.GetComponent<SpriteRenderer> ().enabled = false;
			backly3_zenland.GetComponent<SpriteRenderer> ().enabled = false;

			TEPOBJECT.ISPARALAX = false;

			backly1_zenland.GetComponent<ownParallax> ().enabled = false;
			backly2_zenland.GetComponent<ownParallax> ().enabled = false;
			backly3_zenland.GetComponent<ownParallax> ().enabled = false;

			GameObject.Find ("zsiri Global_CTRL").GetComponent<ownParallax> ().enabled = false;

			fixbg.GetComponent<SpriteRenderer> ().enabled = true;
			fixbg.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/zenland", typeof(Sprite)) as Sprite;
			break;
		// Flat background using the piratebay image.
		case "piratebay":
			GameObject backly1_piratebay = GameObject.Find ("Layer1");
			GameObject backly2_piratebay = GameObject.Find ("Layer2");
			GameObject backly3_piratebay = GameObject.Find ("Layer3");

			backly1_piratebay.GetComponent<SpriteRenderer> ().enabled = false;
			backly2_piratebay.GetComponent<SpriteRenderer> ().enabled = false;
			backly3_piratebay.GetComponent<SpriteRenderer> ().enabled = false;

			TEPOBJECT.ISPARALAX = false;

			backly1_piratebay.GetComponent<ownParallax> ().enabled = false;
			backly2_piratebay.GetComponent<ownParallax> ().enabled = false;
			backly3_piratebay.GetComponent<ownParallax> ().enabled = false;

			GameObject.Find ("zsiri Global_CTRL").GetComponent<ownParallax> ().enabled = false;

			fixbg.GetComponent<SpriteRenderer> ().enabled = true;
			fixbg.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/piratebay", typeof(Sprite)) as Sprite;
			break;
		// Any name not listed, including an empty string, falls back to the flower image. BG_Name
		// still keeps the unmatched name.
		default:
			GameObject backly1_default = GameObject.Find ("Layer1");
			GameObject backly2_default = GameObject.Find ("Layer2");
			GameObject backly3_default = GameObject.Find ("Layer3");

			backly1_default.GetComponent<SpriteRenderer> ().enabled = false;
			backly2_default.GetComponent<SpriteRenderer> ().enabled = false;
			backly3_default.GetComponent<SpriteRenderer> ().enabled = false;

			TEPOBJECT.ISPARALAX = false;

			backly1_default.GetComponent<ownParallax> ().enabled = false;
			backly2_default.GetComponent<ownParallax> ().enabled = false;
			backly3_default.GetComponent<ownParallax> ().enabled = false;

			GameObject.Find ("zsiri Global_CTRL").GetComponent<ownParallax> ().enabled = false;

			fixbg.GetComponent<SpriteRenderer> ().enabled = true;
			fixbg.GetComponent<SpriteRenderer> ().sprite =  Resources.Load ("backgrounds/flower", typeof(Sprite)) as Sprite;

			break;
		}

		fixbg = null;
		// Asks Unity to free assets that nothing references any more, such as the sprites that
		// were just replaced. The call returns an AsyncOperation, so freeing may finish after this
		// method returns.
		Resources.UnloadUnusedAssets ();
	}
	/// <summary>
	/// The flag becomes true only when the text parses as the boolean true, case-insensitive; any
	/// other text, including a failed parse, sets it false. The flag is read only by Start when the
	/// happy scene loads.
	/// </summary>
	public void ShouldShit(string input_string){
		
		bool shouldshit;
		bool.TryParse (input_string,out shouldshit);
		if (shouldshit == true) {
			TEPOBJECT.SHOULDSHIT = true;
		} else {
			TEPOBJECT.SHOULDSHIT = false;
		}
	}

    private void AddShit()
    {
        // Key 0 is given weight 0.1 against 0.9 for key 1, and only a result of 0 shows the poop.
        WeightedRandomization.WeightedRandomizer<int> random = new WeightedRandomization.WeightedRandomizer<int>();
        random.AddOrUpdateWeight(0, 0.1f);
        random.AddOrUpdateWeight(1, 0.9f);
        int result = random.GetNext();
        if (result == 0)
        {
            SpriteRenderer shit_texture = GameObject.Find("poop_texture").GetComponent<SpriteRenderer>();
            // The effect is set up only while the poop sprite is hidden, so a second roll does not
            // restart flies that are already moving.
            if (shit_texture.enabled == false)
            {
                SpriteRenderer fly_1 = GameObject.Find("fly_1").GetComponent<SpriteRenderer>();
                SpriteRenderer fly_2 = GameObject.Find("fly_2").GetComponent<SpriteRenderer>();
                SpriteRenderer fly_3 = GameObject.Find("fly_3").GetComponent<SpriteRenderer>();


                // The mover components are looked up by object name again. Flies 1 and 2 use
                // bezierMove, and fly 3 uses splineMove.
                SWS.bezierMove fly_1_spline = GameObject.Find("fly_1").GetComponent<SWS.bezierMove>();
                SWS.bezierMove fly_2_spline = GameObject.Find("fly_2").GetComponent<SWS.bezierMove>();
                SWS.splineMove fly_3_spline = GameObject.Find("fly_3").GetComponent<SWS.splineMove>();

                fly_1.enabled = true;
                fly_2.enabled = true;
                fly_3.enabled = true;
                shit_texture.enabled = true;

                // The renderers are enabled first, so each fly is visible when its movement
                // starts.
                fly_1_spline.StartMove();
                fly_2_spline.StartMove();
                fly_3_spline.StartMove();
            }
        }
    }
}
