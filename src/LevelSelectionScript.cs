/*
 * Runs the level selection scene. Awake plays a short loading animation and hides the unlock-all
 * button when every level is already open. Start then lights up and enables as many level buttons
 * as the unlockLevel value in PlayerPrefs. Each level button and the back button destroy the
 * persistent MM object before loading their scene. A successful unlock-all purchase writes
 * level.Length into unlockLevel and enables every button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class LevelSelectionScript : MonoBehaviour {
	
	public GameObject [] level;
	public GameObject loadingScreenObject;
	public GameObject unlockAllButton;
	public GameObject inAppSheet;
	private int playerPrefUnlockValue;
	private Color aplhaValue;
	Image img;
	public int random_loading_number;
	public int length_loading_game_object;
	public int max_levels;

	public Sprite [] level_info;
	
	
	void Awake()
	{
		// Random.Range with ints excludes the upper bound, so this is 0 or 1. With 0, the loading
		// screen is switched on and off in the same frame with no animation.
		random_loading_number=Random.Range (0,2);
		length_loading_game_object=loadingScreenObject.transform.childCount;
		// unlockLevel counts open levels, so with 10 buttons a stored value of 10 or more leaves
		// nothing to buy.
		if(PlayerPrefs.GetInt("unlockLevel") >= level.Length){
			unlockAllButton.SetActive(false);
		}

		StartCoroutine(loadScreenDisplay());
	}

	IEnumerator loadScreenDisplay()
	{
		loadingScreenObject.SetActive(true);
		
		for(int i=0;i<random_loading_number;i++){
			for(int j=0;j<length_loading_game_object;j++){
				loadingScreenObject.transform.GetChild(j).gameObject.SetActive(true);
				yield return new WaitForSeconds(0.1f);
			}
			for(int j=0;j<length_loading_game_object;j++){
				loadingScreenObject.transform.GetChild(j).gameObject.SetActive(false);
			}
			
		}
		
		loadingScreenObject.SetActive(false);
	}

	void Start()
	{
		PlayerPrefs.SetInt ("ChartBoastPart", 1);

		// Defaults to 1, so a fresh install opens only the first button. A stored 3 makes buttons
		// 0, 1 and 2 opaque and clickable, and the value must not exceed level.Length.
		playerPrefUnlockValue = PlayerPrefs.GetInt("unlockLevel",1);

		for(int i = 0; i < playerPrefUnlockValue; i ++)
		{
			level[i].GetComponent<Image>().color = new Color(level[i].GetComponent<Image>().color.r,
			                                                 level[i].GetComponent<Image>().color.g,
			                                                 level[i].GetComponent<Image>().color.b,1);
			
			level[i].GetComponent<Button>().interactable = true;
		}
	}

	void Update()
	{
		//phone's back button or into keyboard 'esc'.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			backButton();
		}
	}
	public void level1Button()
	{
		// MM is the object Main_Menu_Script keeps alive with DontDestroyOnLoad, and it is
		// destroyed here so it does not carry into the level.
		Object.Destroy(GameObject.Find("MM"));
		Application.LoadLevel("Level1");
	}
	public void level2Button()
	{
		Object.Destroy(GameObject.Find("MM"));
		Application.LoadLevel("Level2");
	}
	public void level3Button()
	{
		Object.Destroy(GameObject.Find("MM"));
		Application.LoadLevel("Level3");

	}
	public void level4Button()
	{
		Object.Destroy(GameObject.Find("MM"));
		Application.LoadLevel("Level4");
	}
	public void level5Button()
	{
		Object.Destroy(GameObject.Find("MM"));
		Application.LoadLevel("Level5");
	}
	
	public void level6Button()
	{
		Object.Destroy(GameObject.Find("MM"));
		Application.LoadLevel("Level6");
	}

	public void level7Button()
	{
		Object.Destroy(GameObject.Find("MM"));
		Application.LoadLevel("Level7");
	}

	public void level8Button()
	{
		Object.Destroy(GameObject.Find("MM"));
		Application.LoadLevel("Level8");
	}

	public void level9Button()
	{
		Object.Destroy(GameObject.Find("MM"));
		Application.LoadLevel("Level9");
	}

	public void level10Button()
	{
		Object.Destroy(GameObject.Find("MM"));
		Application.LoadLevel("Level10");
	}

	public void backButton()
	{
		Object.Destroy(GameObject.Find("MM"));
		Application.LoadLevel("MainMenu");
	}

	public void PurchaseSuccessful(string Id)
	{
		
		// Storing the full count makes later visits, and the check in Awake, treat every level as
		// open.
		PlayerPrefs.SetInt("unlockLevel",level.Length);
		unlockAllButton.SetActive(false);
		for(int i = 0; i < PlayerPrefs.GetInt("unlockLevel"); i ++)
		{
			level[i].GetComponent<Image>().color = new Color(level[i].GetComponent<Image>().color.r,
			                                                 level[i].GetComponent<Image>().color.g,
			                                                 level[i].GetComponent<Image>().color.b,1);
			
			level[i].GetComponent<Button>().interactable = true;
		}
	}
	
	public void unlockAllButtonPressed()
	{
		InAppBilling.Purchase("unlockAllLevels", this);
	}
	
	public void handlerIAPItem(string id)
	{
		
	}
	public void PurchaseFailEvent()
	{
		inAppSheet.SetActive(false);
	}
}
