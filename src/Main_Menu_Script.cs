/*
 * Runs the main menu. Awake resets the time scale left by a paused or finished level and plays the
 * loading animation. Start keeps MM alive across scene loads and alternates an ad flag, and a
 * toggle button slides a panel of extra buttons up and down.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;        

public class Main_Menu_Script : MonoBehaviour {

	public GameObject RemoveAdsButton;
	public GameObject loadingScreenObject;
	public GameObject RateDialog;
	public GameObject PlayButton;
	public GameObject RateButton;
	public GameObject MoreButton;

	public GameObject logo;
	public GameObject app_invite;
	public GameObject restore;
	public GameObject arrows;
	public GameObject panel;
	public int random_loading_number;
	public int length_loading_game_object;
	public int movement_up_down;

	void Awake()
	{
		Time.timeScale=1;                          // Start the game from main menu.
		// Random.Range(1,2) always returns 1, so the animation runs exactly once at 0.63 seconds
		// per child.
		random_loading_number=Random.Range (1,2);
		length_loading_game_object=loadingScreenObject.transform.childCount;
		StartCoroutine(loadScreenDisplay());
	}                   

	public GameObject inAppSheet;
	

	IEnumerator loadScreenDisplay()
	{
		loadingScreenObject.SetActive(true);
		for(int i = 0; i < random_loading_number; i ++)
		{
			for(int j = 0; j < length_loading_game_object; j++)
			{
				loadingScreenObject.transform.GetChild(j).gameObject.SetActive(true);
				yield return new WaitForSeconds(0.63f);
			}

			for(int j = 0; j < length_loading_game_object; j++)
			{
				loadingScreenObject.transform.GetChild(j).gameObject.SetActive(false);
			}

		}
		loadingScreenObject.SetActive(false);
	}


	public bool has_inapps;
	
	void Start ()
	{
		DontDestroyOnLoad(GameObject.Find("MM"));
		// The gameplay and level selection scenes set ChartBoastPart to 1, so this runs only when
		// the menu is reached from one of them. MM_Ad_Call flips between 0 and 1 on each such
		// return, then the flag is cleared.
		if(PlayerPrefs.GetInt ("ChartBoastPart") == 1){
			if (PlayerPrefs.GetInt("MM_Ad_Call") == 0) {
				Debug.Log ("MM AD HZ");
				PlayerPrefs.SetInt("MM_Ad_Call",1);
			}
			else {
				Debug.Log ("MM AD Unity");
				PlayerPrefs.SetInt("MM_Ad_Call",0);
			}
			PlayerPrefs.SetInt ("ChartBoastPart", 0);
		}
	}

	public void movement_of_other_Buttons ()
	{
		// Odd presses open the panel and even presses close it, and the counter returns to 0 after
		// closing.
		movement_up_down ++;
		if(movement_up_down ==1){
				// Cancels a pending hide from the last close so the panel is not switched off
				// while opening.
				StopCoroutine ("turn_off");
			
				arrows.GetComponent<Image>().sprite = arrow_down;

				panel.SetActive (true);
				panel.GetComponent<Animator>().SetBool("move_up",true);
		}

		if (movement_up_down == 2) {
			
		
				arrows.GetComponent<Image>().sprite = arrow_up;
				
				panel.SetActive(true);
				panel.GetComponent<Animator>().SetBool ("move_down", true);
				panel.GetComponent<Animator>().SetBool("move_up",false);
				// Started by name so the StopCoroutine call above can cancel it, and it
				// deactivates the panel 0.5 seconds later.
				StartCoroutine ("turn_off");
				movement_up_down = 0;
			
		}
	}

	IEnumerator turn_off ()
	{
		yield return new WaitForSeconds (0.5f);
		panel.SetActive (false);
	}

	public Sprite arrow_down;
	public Sprite arrow_up;
	// Update is called once per frame
	void Update () 
	{



	}



	public void rateUSButton ()
	{
	}

	public void moreAppsButton()
	{
	}

	#region API.NoVideo Sample

	public void PurchaseSuccessful(string Id)
	{
	}
	
	public void RemoveAdsButtonPressed()
	{
	}
	
	public void handlerIAPItem(string id)
	{
		
	}
	#endregion
	#region No Video Sample
	public void playButton()
	{
		Application.LoadLevel("LevelSelection");
	}

	#endregion
	#region NoVideo Sample
	public void RestoreButtonClick()
	{
	}
	#endregion

	public void inviteFreinds()
	{

	}

	
	void OnApplicationQuit()
	{

	}
	
	void onApplicationPause(bool isPaused)
	{
	}

	void onApplicationResume(bool isPaused)
	{
	}
	
}
