/*
 * Swaps the player between two vehicles, the ground rickshawEdy and rickshawFlying, and runs the
 * NOS boost gauge. Each swap copies local position and rotation from the outgoing vehicle, then
 * after a delay switches follow cameras and plays the tyre animations. The flying-to-ground swap
 * waits until flyingController reports the vehicle on the ground. The gauge is the fillAmount of
 * nosSheet's Image: holding NOS drains it while cloning spark effects from each tyre's first
 * child, and releasing refills it. isFlyingRickshaw, nosBool and the two coroutine handles carry
 * state between these button callbacks.
 */
using UnityEngine;
using System.Collections;

public class rickshawSwitcher : MonoBehaviour
{
	public GameObject rickshawEdy;
	public GameObject rickshawFlying;
	public GameObject carControls;
	public GameObject cnJoyStick;
	public GameObject movingControlz;
	public GameObject smoothFollowCamEdyRickshaw;
	public GameObject smoothFollowCamFlyingRickshaw;
	public Animation[] flyingRickshawTyres;
	public GameObject[] flyingEdyTyres;
	/// <summary>
	/// Flips on each fly tap; false means the next tap takes off.
	/// </summary>
	bool isFlyingRickshaw;
	public GameObject flyButton;
	public GameObject nosButton;
	public GameObject nosSheet;
	public GameObject NosSound;
	public AudioSource landingSound;
	bool nosBool;
	Coroutine nosCo;
	Coroutine nosRefillCo;
	
	// Use this for initialization
	void Start ()
	{
		Invoke ("enableEdyRickshaw",0.5f);
	}
	
	void enableEdyRickshaw()
	{
		rickshawEdy.SetActive(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void replaceEdyByFlying()
	{
		// Flying again before a landing swap has run cancels that swap.
		CancelInvoke("enableFlying");
		Vector3 pos = rickshawEdy.transform.localPosition;
		Vector3 rot = rickshawEdy.transform.localEulerAngles;
		rickshawFlying.transform.localPosition = new Vector3(pos.x,pos.y,pos.z);
		rickshawFlying.transform.localEulerAngles = new Vector3(rot.x,rot.y,rot.z);
		rickshawEdy.SetActive(false);
		rickshawFlying.SetActive(true);
		
		StartCoroutine(enableSparkParticles(0.1f));
		// One second later the camera moves to the flying rickshaw and hideTyres plays on its
		// tyres.
		Invoke("enableEdy",1);
	}
	
	void enableEdy()
	{
		smoothFollowCamEdyRickshaw.camera.enabled = false;
		smoothFollowCamFlyingRickshaw.camera.enabled = true;
		
		for (int f=0;f<flyingRickshawTyres.Length;f++)
		{
			flyingRickshawTyres[f].Play("hideTyres");
		}
	}
	
	IEnumerator enableSparkParticles(float delay)
	{
		yield return new WaitForSeconds(delay);
		// Fifteen rounds 0.1 s apart, after an initial 0.1 s wait, give a burst of about 1.5 s
		// with one clone per tyre per round.
		for (int i=0;i<15;i++)
		{
			
			for (int f=0;f<flyingRickshawTyres.Length;f++)
			{
				// Clones the tyre's first child at that child's pose and activates the clone, so
				// every tyre needs at least one child.
				GameObject flyingRickshawTyreSpark = (GameObject)Instantiate(flyingRickshawTyres[f].transform.GetChild(0).gameObject,flyingRickshawTyres[f].transform.GetChild(0).position,flyingRickshawTyres[f].transform.GetChild(0).transform.rotation);
				flyingRickshawTyreSpark.SetActive(true);
			}
			yield return new WaitForSeconds(delay);
		}
	}
	
	public void replaceFlyingByEdy()
	{
		rickshawFlying.SendMessage("stopFlying");
		// The ground check runs at once, then every 2 s while airborne, so the swap lands between
		// 1 and about 3 s after touchdown.
		StartCoroutine(checkIfGrounded(2));
	}

	IEnumerator checkIfGrounded(float delay)
	{
		while(true)
		{
			if(!rickshawFlying.GetComponent<flyingController>().IsOnGround)
			{
				yield return new WaitForSeconds(delay);
			}else{
				Vector3 pos = rickshawFlying.transform.localPosition;
				Vector3 rot = rickshawFlying.transform.localEulerAngles;
				rickshawEdy.transform.localPosition = new Vector3(pos.x,pos.y,pos.z);
				rickshawEdy.transform.localEulerAngles = new Vector3(rot.x,rot.y,rot.z);
				
				// After one more second, enableFlying hides the flying rickshaw, shows the ground
				// one and restores its camera.
				Invoke ("enableFlying",1);
				break;
			}
		}
	}
	
	void enableFlying()
	{
		rickshawFlying.SetActive(false);
		rickshawEdy.SetActive(true);
		smoothFollowCamEdyRickshaw.camera.enabled = true;
		smoothFollowCamFlyingRickshaw.camera.enabled = false;
		
		for (int f=0;f<flyingRickshawTyres.Length;f++)
		{
			flyingRickshawTyres[f].Play("visibleTyres");
		}
	}
	
	public void flyButtonClicked()
	{
		if(!isFlyingRickshaw)
		{
			replaceEdyByFlying();
			carControls.SetActive(false);
			cnJoyStick.SetActive(true);
			movingControlz.SetActive(true);
			rickshawFlying.GetComponent<flyingController>().isForward = true;
			rickshawFlying.SendMessage("startFlying");
			// setStart sets start and boost 2.5 s after take-off, and offBoost clears boost 2 s
			// later, so boost lasts from 2.5 to 4.5 s.
			Invoke("setStart",2.5f);
		}else{
			replaceFlyingByEdy();
			
			carControls.SetActive(true);
			cnJoyStick.SetActive(false);
			movingControlz.SetActive(false);
		}
		// Toggled after the branch, so the check above sees the state from before this tap.
		isFlyingRickshaw = !isFlyingRickshaw;
	}
	
	public void nosButtonClicked()
	{
		if(rickshawFlying.activeInHierarchy)
		{
			rickshawFlying.GetComponent<flyingController>().newforwardForce = 5000f;
			rickshawFlying.GetComponent<flyingController>().isNos = true;
		}else{
			rickshawEdy.SendMessage("nosApplied");
		}
		// Coroutines started by name can only be stopped by name, so this pair keeps one loop
		// alive per tap.
		StopCoroutine("nosHandlingButtonDown");
		StartCoroutine("nosHandlingButtonDown", 0.002f);
	}
	
	/// <summary>
	/// Loops with no exit, and a new tap replaces it. Each pass clones one spark per tyre of
	/// whichever rickshaw is active. A 0.002 s wait is shorter than a frame, so this runs about
	/// once per frame.
	/// </summary>
	IEnumerator nosHandlingButtonDown(float delay)
	{
		while(true)
		{
			if(rickshawFlying.activeInHierarchy)
			{
				for (int f=0;f<flyingRickshawTyres.Length;f++)
				{
					GameObject flyingRickshawTyreSpark = (GameObject)Instantiate(flyingRickshawTyres[f].transform.GetChild(0).gameObject,flyingRickshawTyres[f].transform.GetChild(0).position,flyingRickshawTyres[f].transform.GetChild(0).transform.rotation);
					flyingRickshawTyreSpark.SetActive(true);
				}
			}else{
				for (int f=0;f<flyingEdyTyres.Length;f++)
				{
					GameObject flyingRickshawTyreSpark = (GameObject)Instantiate(flyingEdyTyres[f].transform.GetChild(0).gameObject,flyingEdyTyres[f].transform.GetChild(0).position,flyingEdyTyres[f].transform.GetChild(0).transform.rotation);
					flyingRickshawTyreSpark.SetActive(true);
				}
			}
			yield return new WaitForSeconds(delay);
		}
	}
	
	public void nosButtonDown()
	{
		if(nosSheet.GetComponent<UnityEngine.UI.Image>().fillAmount>0)
		{
			if(rickshawFlying.activeInHierarchy)
			{
				rickshawFlying.GetComponent<flyingController>().newforwardForce = 6000f;
				NosSound.audio.Play();
				Debug.Log("if");
			}else{
				rickshawEdy.SendMessage("nosApplied");
				Debug.Log("else");
			}
			
			// nosBool keeps repeated down events from starting a second drain loop, and any refill
			// in progress is stopped so the two don't fight.
			if(!nosBool)
			{
				nosBool = true;
				nosCo = StartCoroutine(nosHandling(0.002f));
				if(nosRefillCo!=null)
				{
					StopCoroutine(nosRefillCo);
				}
			}
		}
	}
	
	public void nosButtonUp()
	{
		// Ending the drain here leaves the gauge at whatever is left, and the refill starts from
		// that level.
		StopCoroutine(nosCo);
		nosBool = false;
		nosRefillCo = StartCoroutine(nosImageFull(0.001f));
		
		if(rickshawFlying.activeInHierarchy)
		{
			// 500 is the force restored after NOS; it is also used when the gauge runs dry.
			rickshawFlying.GetComponent<flyingController>().newforwardForce = 500f;
			NosSound.audio.Stop();
			Debug.Log("if");
		}else{
			rickshawEdy.SendMessage("nosFinished");
			Debug.Log("2");
		}
	}
	
	IEnumerator nosImageFull(float delay)
	{
		while(nosSheet.GetComponent<UnityEngine.UI.Image>().fillAmount<1)
		{
			// Adds 0.001 per pass. The 0.001 s wait is shorter than a frame, so a refill from
			// empty takes about 1000 frames, roughly 17 s at 60 fps.
			nosSheet.GetComponent<UnityEngine.UI.Image>().fillAmount = nosSheet.GetComponent<UnityEngine.UI.Image>().fillAmount+delay;
			yield return new WaitForSeconds(delay);
		}
		// Pins the gauge at exactly 1 in case the last step overshot.
		nosSheet.GetComponent<UnityEngine.UI.Image>().fillAmount = 1;
	}
	
	IEnumerator nosHandling(float delay)
	{
		while(nosSheet.GetComponent<UnityEngine.UI.Image>().fillAmount>0)
		{
			// Drains 0.002 per frame, so a full gauge empties in about 500 frames, roughly 8 s at
			// 60 fps, spawning sparks on each pass.
			nosSheet.GetComponent<UnityEngine.UI.Image>().fillAmount = nosSheet.GetComponent<UnityEngine.UI.Image>().fillAmount-delay;
			
			if(rickshawFlying.activeInHierarchy)
			{
				for (int f=0;f<flyingRickshawTyres.Length;f++)
				{
					GameObject flyingRickshawTyreSpark = (GameObject)Instantiate(flyingRickshawTyres[f].transform.GetChild(0).gameObject,flyingRickshawTyres[f].transform.GetChild(0).position,flyingRickshawTyres[f].transform.GetChild(0).transform.rotation);
					flyingRickshawTyreSpark.SetActive(true);
				}
			}else{
				for (int f=0;f<flyingEdyTyres.Length;f++)
				{
					GameObject flyingRickshawTyreSpark = (GameObject)Instantiate(flyingEdyTyres[f].transform.GetChild(0).gameObject,flyingEdyTyres[f].transform.GetChild(0).position,flyingEdyTyres[f].transform.GetChild(0).transform.rotation);
					flyingRickshawTyreSpark.SetActive(true);
				}
			}
			yield return new WaitForSeconds(delay);
		}
		
		// Running dry ends the boost as nosButtonUp does, but without starting a refill; the
		// refill begins on button release.
		if(rickshawFlying.activeInHierarchy)
		{
			rickshawFlying.GetComponent<flyingController>().newforwardForce = 500f;
		}else{
			rickshawEdy.SendMessage("nosFinished");
		}
	}
	
	void setStart()
	{
		rickshawFlying.GetComponent<flyingController>().start = true;
		rickshawFlying.GetComponent<flyingController>().boost = true;
		Invoke("offBoost",2);
	}
	
	void offBoost()
	{
		rickshawFlying.GetComponent<flyingController>().boost = false;
	}
	
	public void switchRickshaw()
	{
		// Puts the ground rickshaw at a fixed local pose and makes it the active vehicle, with its
		// follow camera enabled.
		rickshawEdy.transform.localPosition = new Vector3(-197,0,29);
		rickshawEdy.transform.localEulerAngles = new Vector3(0,90,0);
		rickshawEdy.SetActive(true);
		rickshawFlying.SetActive(false);
		smoothFollowCamEdyRickshaw.camera.enabled = true;
		smoothFollowCamFlyingRickshaw.camera.enabled = false;
	}
}
