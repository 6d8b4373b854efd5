/*
 * Reacts to this object's contacts. A Walls trigger shows a warning for 1.5 s, restartGameCheck
 * calls switchRickshaw, untagged solid hits play a sound unless it is already playing, and staying
 * in a floor trigger while rolled between 170 and 285 degrees resets rotation after 2 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class collisionDetection : MonoBehaviour
{

    public AudioSource collisionSound;
    public GameObject warningImage;
    public rickshawSwitcher rickshawSwitcherHandler;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Walls"))
        {
            warningImage.SetActive(true);
            Invoke("turnOffWarningImage", 1.5f);
        }
        if(other.gameObject.name.Equals("restartGameCheck"))
        {
            rickshawSwitcherHandler.switchRickshaw();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals("Untagged") && !collisionSound.isPlaying)
            collisionSound.Play();
    }

    private void turnOffWarningImage()
    {
        warningImage.SetActive(false);
    }

    /// <summary>
    /// Runs on every physics step while inside the trigger, so each qualifying step starts another
    /// two-second reset.
    /// </summary>
    private void OnTriggerStay(Collider other)
    { 
       if (other.transform.gameObject.tag == "floor")
        {
            if(this.gameObject.transform.eulerAngles.z >= 170f)
            {
                if(this.gameObject.transform.eulerAngles.z <= 285f)
                {
                    StartCoroutine(wait());

                    print("basfanlkfanlkafn");

                }
            }

         
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2f);
        this.gameObject.transform.eulerAngles = new Vector3(0, 90, 0);

    }
}
