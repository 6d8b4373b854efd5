using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Gameplay scene controller: loading screen, objective dialog, fuel drain, pause, camera cycling,
/// horn, and the one-time level complete/fail outcome that writes unlock progress to PlayerPrefs.
/// </summary>
public class GamePlay_Script : MonoBehaviour {

	public GameObject objective_dailoug;                                 // public : (dailoug) for objectives.

	public GameObject gp_1;
	public GameObject gp_2;
	public GameObject gp_3;
	public GameObject main_camera;
	public GameObject second_camera;
	public GameObject third_camera;
	public GameObject loading_screen;
	public GameObject pause_dailoug;
	public GameObject level_fail;
	public GameObject level_complete;
	GameObject GP_sound;

	public bool level_complete_or_fail_event;
	public bool displayAdsOnce;
	public bool using_trafficSystem;
	
	public int random_loading_number;
	public int length_loading_game_object;

	AudioListener [] listeners;
	TrafficSystemVehicle [] tsv;
	public string my_vehicle_tag;
	public GameObject rate_us_dialoug;

	public bool test_fail;
	public bool test_complete;
	public GameObject select_Controls; 
	public GameObject Fuel_bar;
	public GameObject Fuel_dialog;

	/// <summary>
	/// Sets the PlayerPrefs flag that Main_Menu_Script.Start reads and clears, so the menu's ad
	/// branch runs once after each gameplay visit.
	/// </summary>
	void Awake ()
	{
		//setting up value for chartBoastParrt value 1
		PlayerPrefs.SetInt("ChartBoastPart", 1);
		
		// Int Random.Range excludes the upper bound, so the loading animation runs 1 or 2 rounds.
		random_loading_number=Random.Range(1,3);
		length_loading_game_object=loading_screen.transform.childCount;
		
		// Time.timeScale is global and survives scene loads, so a scene entered from a paused or
		// finished level must reset it here.
		Time.timeScale=1;                                             // (time_scale : 1) Turning on time to run game.
		// GameObject.Find skips inactive objects, so "GP" must be active when this Awake runs;
		// pause and the end dialogs later deactivate it through this reference.
		GP_sound = GameObject.Find("GP").gameObject;
		listeners = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
		//Calling Coroutine For enabling loading Screen.
		
		StartCoroutine(loadingScreen());
		
	}

	public void rateUSButton ()
	{
	}

	void Start ()
	{
	}

	IEnumerator destory_all_type_of_banners ()
	{
		yield return null;
	}

	void Update ()                                                   
	{
		if(Input.GetKeyDown(KeyCode.Escape) && level_complete_or_fail_event==false) // Pause game: When press on phone menu button or on keyboard esc, unless the level has ended.
		{
			pause_game_play();
		}
		// Inspector test switches: each one fires its dialog once and clears itself.
		if(test_fail)
		{
			test_fail=false;
			level_fail_dailoug();
		}
		if(test_complete)
		{
			test_complete=false;
			level_complete_dailoug();
		}
	}

	public void hide_all_game_play_buttons()                         // Hiding all the buttons.
	{
		gp_1.SetActive(false);
		gp_2.SetActive(false);
		gp_3.SetActive(false);
	}

	public void show_all_game_play_buttons()
	{
		gp_1.SetActive(true);	                                        // Displaying all the buttons.
		gp_2.SetActive(true);
		gp_3.SetActive(true);

		//Decreaing value.
		if (Application.loadedLevelName != "Level4") {
			// Level4 has no fuel drain. Each call, including each resume, restarts the one drain loop.
			StopCoroutine ("Start_decreaseing_bar");
			StartCoroutine ("Start_decreaseing_bar");
		}
	}
	                         
	/// <summary>
	/// Buttons stay hidden for the whole animation. Each round lights the children one by one, 0.1s
	/// apart, then hides them all. For example, 5 children and 2 rounds take about 1s.
	/// </summary>
	IEnumerator loadingScreen()                                  
	{
		hide_all_game_play_buttons();
		loading_screen.SetActive(true);	                                // Enabling loading screen
		for(int i=0;i<random_loading_number;i++){
			for(int j=0;j<length_loading_game_object;j++){
				loading_screen.transform.GetChild(j).gameObject.SetActive(true);
				yield return new WaitForSeconds(0.1f);                       // Loading effect of loading screen.
				}
			for(int j=0;j<length_loading_game_object;j++){
				loading_screen.transform.GetChild(j).gameObject.SetActive(false);
			}
				
		}

		// Every traffic vehicle found at this point gets the player's tag in my_car_name. Vehicles
		// spawned later are not updated.
		if (using_trafficSystem) {
			tsv = FindObjectsOfType (typeof(TrafficSystemVehicle)) as TrafficSystemVehicle[];	
			foreach (TrafficSystemVehicle _tsv in tsv) {
				_tsv.my_car_name = my_vehicle_tag;
			}
		}

		// Listeners are captured at Awake and again after loading. Pause and resume only toggle these ones.
		listeners = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];

		loading_screen.SetActive(false);	                              // Disabling loading screen.

		// The objective is shown only after the loading screen ends. Its OK button is what brings
		// the gameplay buttons and the fuel drain back.
		display_objective_dailoug();                                    // Display objective dailoug to user.
	}

	public void Change_sprite_of_controlbuttons1 ()
	{
		// Loads a Sprite named "1" from a Resources folder. If none exists, the result is null.
		select_Controls.GetComponent<Image>().sprite=Resources.Load("1",typeof(Sprite)) as Sprite;
	}

	public void Change_sprite_of_controlbuttons2 ()
	{
		select_Controls.GetComponent<Image>().sprite=Resources.Load("2",typeof(Sprite)) as Sprite;
	}

	void display_objective_dailoug()                                  // Option dailoug: After ending loading screen.
	{
		objective_dailoug.SetActive(true);     
		objective_text();
	}
	
	/// <summary>
	/// The text sits at child(0).child(0) of the dialog. Scenes other than Level1 to Level7 keep
	/// whatever text the dialog already has.
	/// </summary>
	void objective_text()
	{
		//Level 1.
		if(Application.loadedLevelName == "Level1") {
			
			objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Start your day by Picking up the passengers!! "; 
		}
		
		//Level 2.
		if(Application.loadedLevelName == "Level2") {
			
			objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "You are short of fuel, Make a hurry to find fuel pump";
		}
		
		//Level 3.
		if(Application.loadedLevelName == "Level3") {
			
			objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Now you can fly your tuktuk, Have fun !!";
		}
		
		//Level 4.
		if(Application.loadedLevelName == "Level4") {
			
			objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Pick the passengers be aware of heavy traffic ";
		}
		
		//Level 5.
		if(Application.loadedLevelName == "Level5") {
			
			objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Heavy traffic on road, drive carefully!";
		}
		
		//Level 6.
		if(Application.loadedLevelName == "Level6") {
			
			objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "You are short of fuel, Make a hurry to find fuel pump";
		}
		
		//Level 7.
		if(Application.loadedLevelName == "Level7") {
			
			objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Pick passenger and drop them to the destination";
		}
	}
	public void Ok_dailoug_pressed()                                        // (for working with dailoug) when, player press ok in dailoug.
	{
		objective_dailoug.SetActive(false);                                   // Disable option dailoug.
      // Buttons return 0.2s after the dialog closes. This wait uses scaled time.
      StartCoroutine(disable_game_play_buttons_on_start(0.2f));						  // Calling Coroutine to show game play buttons with delay.
	}
	
	IEnumerator disable_game_play_buttons_on_start(float disable_time)
	{
		yield return new WaitForSeconds(disable_time);                        // Wait for some time.
		show_all_game_play_buttons();                                         // Show all game play buttons.
	}

	public void change_camera_prespective ()                             // public : Change camera perspective.
	{
		GameObject.Find("Button").GetComponent<AudioSource>().Play();            // Buttons sound effect.

		// Cycles main, second, third, then back to main. If no camera is active, nothing changes.
		if(main_camera.activeSelf==true)                                    // condition to change camera from main_camera to second_camera.
		{
			main_camera.SetActive(false);
			second_camera.SetActive(true);
			third_camera.SetActive(false);
		}
		else if(second_camera.activeSelf==true)                             // condition to change camera from second_camera to third_camera.
		{
			main_camera.SetActive(false);
			second_camera.SetActive(false);
			third_camera.SetActive(true);
		}
		else if(third_camera.activeSelf==true)                              // condition to change camera from third_camera to main_camera.
		{
			main_camera.SetActive(true);
			second_camera.SetActive(false);
			third_camera.SetActive(false);
		}
	}

	public void pause_game_play()                                         // public : PAUSE DIALOUG when player press on phone's back button or keyboard's escape button.
	{
		GameObject.Find("Button").GetComponent<AudioSource>().Play();              // Buttons sound effect.

      GP_sound.SetActive(false);                                         // Stop the playing song

		// Silences the listeners captured at load. The music object is deactivated above, not just
		// muted.
		foreach (AudioListener al in listeners) {
			
			al.enabled= false;

		}
		//Remove all buttons. 
		hide_all_game_play_buttons();
		
		// Near-zero scale stalls everything that waits on scaled time, including the fuel drain,
		// the delayed fail and the horn cooldown, until resume, restart or home set it back to 1.
		Time.timeScale=0.0000001f;	                                        // Time scale for pausing the game.
		
		pause_dailoug.SetActive(true);                                      // Show pause dailoug.
	}
	
	public void resume_game_play()                                        // public : When player clicks on resume button.
	{
		GameObject.Find("Button").GetComponent<AudioSource>().Play();              // Buttons sound effect.
		
		foreach (AudioListener al in listeners) {
			
			al.enabled= true;
		}

		GP_sound.SetActive(true);                                          // Playing the song.
		
		//Showing all buttons.
		show_all_game_play_buttons();
		
		Time.timeScale=1;		                                              // Start the game.
		
		pause_dailoug.SetActive(false);                                     // Disable pause dailoug.
	}
	
	public void restart_game_play()                                       // public : When player clicks on restart button.
	{
		GameObject.Find("Button").GetComponent<AudioSource>().Play();              // Buttons sound effect.
		
		// Reset before loading, because the paused scale would otherwise carry into the reloaded
		// scene.
		Time.timeScale=1;                                                   // start the game
		
		Application.LoadLevel(Application.loadedLevelName); // Restart the level scene.
	}
	
	public void home()                                                    // public : When player clicks on home button.
	{
		 GameObject.Find("Button").GetComponent<AudioSource>().Play();             // Buttons sound effect.
		
		 Time.timeScale=1;                                                 // Start the game
		
		 Application.LoadLevel("MainMenu");                          // Load level MainMenu. (scene)
	}
	
	public void level_fail_dailoug()                                      // public : Level fail dailoug.
	{ 
		// Only the first of fail or complete runs in a scene. The flag is not cleared here, and a
		// scene reload starts with a fresh component.
		if(level_complete_or_fail_event==false)                             // condition, when either game complete or game fail dailoug.
		{
			level_complete_or_fail_event=true;

	          GP_sound.SetActive(false);                                     // Stop the playing song.

			GameObject.Find("Level_fail").GetComponent<AudioSource>().Play(); // Playing level fail audio.

			hide_all_game_play_buttons();                                 // Hide all game play buttons.
			
			Handheld.Vibrate ();                                          // Phone vibrate when level fails.

			Time.timeScale=0.0000001f;                                    // Time scale 0 for no action while game fails. (might not be proper to do but it works.) (maybe there are shake and vibrate affects on that.)
			
			level_fail.SetActive(true);                                   // Show level fail dailoug.
		  
			showAds();                                                    // Showing ads.
		}
	}

	public void Play_Horn_sound ()
	{
		GameObject.Find("Horn").GetComponent<AudioSource>().Play();
		// The horn button is disabled for 0.8s of scaled time after each press, which stops
		// overlapping horn plays.
		GameObject.Find("Horn_button").GetComponent<Button>().interactable=false;
		StartCoroutine(wait_to_interact_horn());
	}

	IEnumerator wait_to_interact_horn ()
	{
		yield return new WaitForSeconds (0.8f);
		GameObject.Find("Horn_button").GetComponent<Button>().interactable=true;
	}

	public void level_complete_dailoug()                                  // public : Level complete dailoug.
	{
		if(level_complete_or_fail_event==false)                             // condition, when either game complete or game fail dailoug.
		{
			level_complete_or_fail_event=true;
	
			// Give level number.
			if(Application.loadedLevelName == "Level1" &&  PlayerPrefs.GetInt("already_level_unlocked",1) == 1)
			{
					// Progress only advances when the finished level is the furthest unlocked one.
					// Replaying an earlier level leaves both keys unchanged. Only the Level1 check
					// defaults a missing key to 1; the others read 0.
					PlayerPrefs.SetInt("unlockLevel",2);
					PlayerPrefs.SetInt("already_level_unlocked",2);
			}
			else if(Application.loadedLevelName == "Level2" &&  PlayerPrefs.GetInt("already_level_unlocked") == 2)
			{
					PlayerPrefs.SetInt("unlockLevel",3);
					PlayerPrefs.SetInt("already_level_unlocked",3);
			}
			else if(Application.loadedLevelName == "Level3" &&  PlayerPrefs.GetInt("already_level_unlocked") == 3)
			{
				// The rate dialog opens only the first time Level3 unlocks the next level with
				// "rate_dialoug" still 0.
				if(Application.loadedLevelName == "Level3" && PlayerPrefs.GetInt("rate_dialoug") == 0){
					PlayerPrefs.SetInt("rate_dialoug",1);
					rate_us_dialoug.SetActive(true);
				}

				PlayerPrefs.SetInt("unlockLevel",4);
				PlayerPrefs.SetInt("already_level_unlocked",4);

			}
			else if(Application.loadedLevelName == "Level4" &&  PlayerPrefs.GetInt("already_level_unlocked") == 4)
			{
				
				PlayerPrefs.SetInt("unlockLevel",5);
				PlayerPrefs.SetInt("already_level_unlocked",5);
			}
			else if(Application.loadedLevelName == "Level5" &&  PlayerPrefs.GetInt("already_level_unlocked") == 5)
			{
				PlayerPrefs.SetInt("unlockLevel",6);
				PlayerPrefs.SetInt("already_level_unlocked",6);
			}
			else if(Application.loadedLevelName == "Level6" &&  PlayerPrefs.GetInt("already_level_unlocked") == 6)
			{
				PlayerPrefs.SetInt("unlockLevel",7);
				PlayerPrefs.SetInt("already_level_unlocked",7);
			}

			else if(Application.loadedLevelName == "Level7" &&  PlayerPrefs.GetInt("already_level_unlocked") == 7)
			{
				
				PlayerPrefs.SetInt("unlockLevel",8);
				PlayerPrefs.SetInt("already_level_unlocked",8);
			}
			else if(Application.loadedLevelName == "Level8" &&  PlayerPrefs.GetInt("already_level_unlocked") == 8)
			{
				PlayerPrefs.SetInt("unlockLevel",9);
				PlayerPrefs.SetInt("already_level_unlocked",9);

			}
			else if(Application.loadedLevelName == "Level9" &&  PlayerPrefs.GetInt("already_level_unlocked") == 9)
			{
				PlayerPrefs.SetInt("unlockLevel",10);
				PlayerPrefs.SetInt("already_level_unlocked",10);
			}

			GP_sound.SetActive(false);                                     // Stop the playing song.
			Handheld.Vibrate ();
			GameObject.Find("Level_complete").GetComponent<AudioSource>().Play(); // Playing level complete audio.
			
			hide_all_game_play_buttons();                                   // Hide all game play buttons.

			Time.timeScale=0.0000001f;	                                    // Time scale 0 for no action while game complete. (might not be proper to do but it works.) (maybe there are shake and vibrate affects on that.)

			level_complete.SetActive(true);                                 // Show level complete dailoug.
		  
			showAds();                                                      // Showing ads.
		}
	}

	public void next_button_pressed ()                                    // public : Next levels - whe the player clicks on next button.
	{
		GameObject.Find("Button").GetComponent<AudioSource>().Play();              // Buttons sound effect.

		// These are separate ifs. The load takes effect after this frame, so loadedLevelName stays
		// the same and only one branch matches. Other scene names load nothing.
		if(Application.loadedLevelName == "Level1")
		{
			Application.LoadLevel("Level2");	                          // Load level Level2. (scene)
		}
		if(Application.loadedLevelName == "Level2")
		{
			Application.LoadLevel("Level3");	                          // Load level Level3. (scene)
		}
		if(Application.loadedLevelName == "Level3")
		{
			Application.LoadLevel("Level4");	                          // Load level Level4. (scene)
		}
		if(Application.loadedLevelName == "Level4")
		{
			Application.LoadLevel("Level5");	                          // Load level Level5. (scene)
		}
		if(Application.loadedLevelName == "Level5")
		{
			Application.LoadLevel("Level6");	                          // Load level Level6. (scene)
		}
		if(Application.loadedLevelName == "Level6")
		{
			Application.LoadLevel("Level7");	                          // Load level Level7. (scene)
		}
		if(Application.loadedLevelName == "Level7")
		{
			Application.LoadLevel("LevelSelection");	                        // Load level LevelSelection. (scene) Last level of game.
		}
	}

	void showAds ()                                                       // Showing ads.
	{
		// At most one ad slot is advanced per scene load, even though fail and complete both call
		// this.
		if(displayAdsOnce == false)
		{
			displayAdsOnce=true;                                              // Whenever one ad is displayed it wont run again.

			int adsValue = PlayerPrefs.GetInt ("Ads");

			// The persisted counter rotates through five slots. For example, a stored 7 gives 7 %
			// 5 = 2, the third slot, and 8 is saved. A missing key reads 0, the first slot. A
			// negative value matches no branch and is left unchanged.
			if (adsValue % 5 == 0) {
				Debug.Log ("Applovin Interstitial");
				
				adsValue++;
				PlayerPrefs.SetInt ("Ads", adsValue);
				
			} else if (adsValue % 5 == 1) {
				
				Debug.Log ("Admob Interstitial");
				
				
				adsValue ++;
				PlayerPrefs.SetInt ("Ads", adsValue);
				
			} else if (adsValue % 5 == 2) {
				
				Debug.Log ("chartboost Interstitial");
				
				adsValue ++;
				PlayerPrefs.SetInt ("Ads", adsValue);
				
			} else if (adsValue % 5 == 3) {
				
				Debug.Log ("Admob Interstitial");
				
				
				adsValue ++;
				PlayerPrefs.SetInt ("Ads", adsValue);
				
			} else if (adsValue % 5 == 4) {		
				
				Debug.Log ("Heyzap Interstitial");
				adsValue ++;
				PlayerPrefs.SetInt ("Ads", adsValue);
				
			}
		}
	}

	/// <summary>
	/// Every 3s of scaled time the bar's x scale drops by 5 while it is above 1. For example,
	/// starting at 100 it reaches 0 at 60s, the fuel dialog shows at 63s, and the level fails at
	/// 66s.
	/// </summary>
	IEnumerator Start_decreaseing_bar ()
	{
		yield return new WaitForSeconds (3);
				
		if(Fuel_bar.transform.localScale.x > 1){
		Fuel_bar.transform.localScale=new Vector3 (Fuel_bar.transform.localScale.x - 5,Fuel_bar.transform.localScale.y,Fuel_bar.transform.localScale.z);
		StartCoroutine ("Start_decreaseing_bar");}

		else{
		Fuel_dialog.SetActive(true);
			StartCoroutine ( Game_fail ());

			StopCoroutine ("Start_decreaseing_bar");
		}
	}

	/// <summary>
	/// The fuel dialog stays up for 3s before the fail dialog. The fail dialog's guard still blocks
	/// this if the level already ended.
	/// </summary>
	IEnumerator Game_fail ()
	{
		yield return new WaitForSeconds (3);

		Fuel_dialog.SetActive(false);
		level_fail_dailoug();
	}
}
