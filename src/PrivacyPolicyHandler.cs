/*
 * Shows the privacy dialog on first launch only; UI buttons open the policy page or toggle the
 * dialog.
 */
using UnityEngine;

public class PrivacyPolicyHandler : MonoBehaviour {

	public GameObject privacydialog; 

	void Start () {

        if(PlayerPrefs.GetInt("FirstTimeDialogShowed", 0) == 0){
			privacydialog.SetActive (true);			
			// Saved immediately, so later launches hide the dialog even if this one never closes
			// it.
			PlayerPrefs.SetInt("FirstTimeDialogShowed", 1);
		}
		else if (PlayerPrefs.GetInt("FirstTimeDialogShowed") == 1) {
			privacydialog.SetActive (false);
		}
	}

	public void PrivacyCilcked(){
		Application.OpenURL("http://www.studio.example/privacypolicy.html");
	}

	public void CloseDialog (){
		privacydialog.SetActive (false);
	}

	public void ShowDialog (){
		privacydialog.SetActive (true);
	}

}
