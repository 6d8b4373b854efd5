/*
 * Runs a level's UI flow around the rickshaw. Start hides all controls, and three seconds later
 * showObjDialogue drops the loading screen, enables chepiii and shows the objective. Its OK button
 * reveals the controls that match whichever rickshaw rickshawSwitcherHandler has active. The
 * pause, resume, restart and home buttons set the shared myGameConstants.status, switch sounds and
 * controls, and scale Time.timeScale. Finishing a level unlocks the next one in PlayerPrefs, at
 * most once per scene load.
 */
using UnityEngine;

public class gamePlayScript : MonoBehaviour
{
	public GameObject edyControls;
	public GameObject[] flyingControls;
	public GameObject otherControls;
	public GameObject objDialogue;
	public GameObject pauseDialogue;
	public GameObject loadingScreen;
	public GameObject drivingSound;
	public AudioSource GPsound;
	public rickshawSwitcher rickshawSwitcherHandler;
	/// <summary>
	/// Set by the first level_complete_dailoug call, so repeat calls in this scene do nothing.
	/// </summary>
	bool level_complete_or_fail_event = false;
	public GameObject Level_complete;
	
	void Awake()
	{
		// Time.timeScale outlives scene loads, so a scene entered while paused or after completion
		// would otherwise start nearly frozen.
		Time.timeScale = 1;
	}
	
	void loadingScreen_off()
	{
		loadingScreen.SetActive(false);
		GetComponent<chepiii>().enabled = true;
	}
	
	// Use this for initialization
	void Start ()
	{
		edyControls.SetActive(false);
		for (int f = 0;f<flyingControls.Length;f++)
		{
			flyingControls[f].SetActive(false);
		}
		otherControls.SetActive(false);
		
		Invoke ("showObjDialogue",3);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void viewControls()
	{
		// If the ground rickshaw is active, the steering controls are shown; otherwise the flying
		// set is shown.
		if(rickshawSwitcherHandler.rickshawEdy.activeInHierarchy)
		{
			edyControls.SetActive(true);
			
			for (int f = 0;f<flyingControls.Length;f++)
			{
				flyingControls[f].SetActive(false);
			}
		}else{
			for (int f = 0;f<flyingControls.Length;f++)
			{
				flyingControls[f].SetActive(true);
			}
			edyControls.SetActive(false);
		}
		
		otherControls.SetActive(true);
	}
	public void next_button_pressed()
	{
		GameObject.Find("Button").GetComponent<AudioSource>().Play();

		// Each level name maps to the next level, and Level7 leads to LevelSelection; any other
		// scene name loads nothing.
		if(Application.loadedLevelName=="Level1")
		{
		Application.LoadLevel("Level2");
		}
		if(Application.loadedLevelName=="Level2")
		{
		Application.LoadLevel("Level3");
		}
		if(Application.loadedLevelName=="Level3")
		{
		Application.LoadLevel("Level4");
		}
		if(Application.loadedLevelName=="Level4")
		{
		Application.LoadLevel("Level5");
		}
		if(Application.loadedLevelName=="Level5")
		{
		Application.LoadLevel("Level6");
		}
		if(Application.loadedLevelName=="Level6")
		{
		Application.LoadLevel("Level7");

		}
		if(Application.loadedLevelName=="Level7")
		{
		Application.LoadLevel("LevelSelection");
		}

	}
	public void hideControls()
	{
		if(rickshawSwitcherHandler.rickshawEdy.activeInHierarchy)
		{
			edyControls.SetActive(false);
		}else{
			for (int f=0;f<flyingControls.Length;f++)
			{
				flyingControls[f].SetActive(false);
			}
		}
		otherControls.SetActive(false);
	}
	
	public void stopSounds()
	{
		GPsound.Stop();
	}
	
	public void resumeSounds()
	{
		GPsound.Play();
		// drivingSound is restarted here too because pauseButtonClick stopped it directly rather
		// than through stopSounds.
		drivingSound.audio.Play();
	}
	
	public void showObjDialogue()
	{
		loadingScreen_off();
		objDialogue.SetActive(true);
	}
	
	public void okButtonObjectiveClicked()
	{
		audio.Play ();
		objDialogue.SetActive(false);
		viewControls();
	}
	
	public void pauseButtonClick()
	{
		myGameConstants.status = "Pause";
		audio.Play ();
		hideControls();
		pauseDialogue.SetActive(true);
		stopSounds();
		drivingSound.audio.Stop();
		// Counts pauses across levels in a static field that scene loads do not reset.
		myGameConstants.adCountLevelPause = myGameConstants.adCountLevelPause+1;
		// Time is set near zero rather than zero, so time-scaled motion and Invoke timers all but
		// halt; resume, restart and home set it back to 1.
		Time.timeScale = 0.000001f;
	}
	
	public void resumeButtonClick()
	{
		myGameConstants.status = "GamePlay";
		audio.Play ();
		viewControls();
		pauseDialogue.SetActive(false);
		resumeSounds();
		Time.timeScale = 1;
	}
	
	
	public void restartButtonClick()
	{
		myGameConstants.status = "GamePlay";
		audio.Play ();
		drivingSound.audio.Play();
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void homeButtonClick()
	{
		myGameConstants.status = "GamePlay";
		audio.Play ();
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}


	public void level_complete_dailoug()
	{
		if(!level_complete_or_fail_event)
		{
			level_complete_or_fail_event = true;
			if(Application.loadedLevelName=="Level1")
			{
				// Only Level1 defaults the progress key to 1, so a first finish with no saved data
				// unlocks level 2; the other levels default to 0.
				if(PlayerPrefs.GetInt("already_level_unlocked", 1)==1)
				{
					PlayerPrefs.SetInt("unlockLevel", 2);
					PlayerPrefs.SetInt("already_level_unlocked", 2);
				}
			}

			else if(Application.loadedLevelName=="Level2")
			{
				// Progress only moves when the finished level is the furthest one reached:
				// replaying Level2 with progress at 5 changes nothing.
				if(PlayerPrefs.GetInt("already_level_unlocked")==2)
				{
					PlayerPrefs.SetInt("unlockLevel", 3);
					PlayerPrefs.SetInt("already_level_unlocked", 3);

				}
			}
			else if(Application.loadedLevelName=="Level3")
			{
				if(PlayerPrefs.GetInt("already_level_unlocked")==3)
				{
					if(Application.loadedLevelName=="Level3")
					{
						// The first Level3 finish at the frontier also sets rate_dialoug from 0 to
						// 1.
						if(PlayerPrefs.GetInt("rate_dialoug")== 0)
						{
							PlayerPrefs.SetInt("rate_dialoug",1);
						}
					}
						PlayerPrefs.SetInt("unlockLevel", 4);
						PlayerPrefs.SetInt("already_level_unlocked", 4);
				}
			}
			else if(Application.loadedLevelName=="Level4")
			{
				if(PlayerPrefs.GetInt("already_level_unlocked")==4)
				{
					PlayerPrefs.SetInt("unlockLevel", 5);
					PlayerPrefs.SetInt("already_level_unlocked", 5);
				}
			}
			else if(Application.loadedLevelName=="Level5")
			{
				if(PlayerPrefs.GetInt("already_level_unlocked")==5)
				{
					PlayerPrefs.SetInt("unlockLevel", 6);
					PlayerPrefs.SetInt("already_level_unlocked", 6);
				}
			}
			else if(Application.loadedLevelName=="Level6")
			{
				if(PlayerPrefs.GetInt("already_level_unlocked")==6)
				{
					PlayerPrefs.SetInt("unlockLevel", 7);
					PlayerPrefs.SetInt("already_level_unlocked", 7);
				}
			}
			else if(Application.loadedLevelName=="Level7")
			{
				if(PlayerPrefs.GetInt("already_level_unlocked")==7)
				{
					PlayerPrefs.SetInt("unlockLevel", 8);
					PlayerPrefs.SetInt("already_level_unlocked", 8);
				}
			}
			else if(Application.loadedLevelName=="Level8")
			{
				if(PlayerPrefs.GetInt("already_level_unlocked")==8)
				{
					PlayerPrefs.SetInt("unlockLevel", 9);
					PlayerPrefs.SetInt("already_level_unlocked", 9);
				}
			}
			else if(Application.loadedLevelName=="Level9")
			{
				if(PlayerPrefs.GetInt("already_level_unlocked")==9)
				{
					PlayerPrefs.SetInt("unlockLevel", 10);
					PlayerPrefs.SetInt("already_level_unlocked", 10);
				}
			}
			
			Handheld.Vibrate();
			GameObject.Find("Level_complete").GetComponent<AudioSource>().Play();
			// Nearly freezes play behind the completion panel; Awake restores 1 when the next
			// scene loads.
			Time.timeScale = 0.0000001f;
			Level_complete.SetActive(true);
			
		}
	}


}
