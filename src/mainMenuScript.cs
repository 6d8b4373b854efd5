/*
 * Main menu: Play shows a loading screen and loads the level-selection scene, and an
 * internet-reachability check is offered.
 */
using UnityEngine;

public class mainMenuScript : MonoBehaviour
{
	public GameObject loading_screen;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void playButtonClicked()
	{
		audio.Play();
		loading_screen.SetActive(true);
		Application.LoadLevel ("LevelSelection");
	}
	
	public bool isInternetConnected()
	{
		// Both local-network and carrier-data reachability count as connected; only NotReachable
		// returns false.
		if(Application.internetReachability==NetworkReachability.ReachableViaLocalAreaNetwork||Application.internetReachability==NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			return true;
		}else{
			return false;
		}
	}


}
