/*
 * Flies a rickshaw. UI button handlers set input flags and the forward force, Update turns them
 * into thrust, yaw and roll while airborne, and FixedUpdate adds height-limited lift once start is
 * set. IsOnGround is the shared gate: entering most triggers sets it, leaving any trigger clears
 * it, and the movement and lift code only acts while it is false. startFlying and stopFlying play
 * the wing animations and sounds and start or stop a coroutine that keeps cloning spark objects at
 * the tyres. Hitting a wall trigger shows a warning for 3.5 seconds and restarts through the
 * gameplay script.
 */
using UnityEngine;
using System.Collections;

public class flyingController : MonoBehaviour {
    public float EngineForce;
	private int no = 10;

	public AudioSource collisionSound;
	public rickshawSwitcher rickshawSwitcherHandler;
	public GameObject warningImage;

    public AudioSource wingsOpenSound;

    public AudioSource wingsCloseSound;

    public Rigidbody rB;

    public Animation animationGameObject;

	public float EffectiveHeight = 100f;

    public bool IsOnGround;

	public bool isForward;
	public bool isBackwards;

	public bool isRightPressed;
	public bool isLeftPressed;

	/* Animation Code for Flying Rickshaw. */
	public string animationOpen;
	public string animationClose;
	public string animationFly;
	private string animationName;
	private bool animationPlaying;

	/* For Flight Start control. */
	public bool start;
	
	/* For Flight nitro boost control. */
	public bool boost;

	public bool rotate;
	private float TurnVal;

	public float newforwardForce; // forward force used while flying.
    public bool isNos; // isNos is used to differ the normal and NOS functions from each other.

	public float RotationZ;
	public float rotationFactor;

	public gamePlayScript GamePlayScript;

	public GameObject[] flyingRickshawTyres;
	Coroutine spark;

	private float normalizedSpeed;

	public float turnValueFactor;

	void Awake(){
	}
	
    void Start() {
        normalizedSpeed = 1.0f;
    }

    void Update() {
		if(!IsOnGround) {
            movingControls();
        }
	}
	
	void FixedUpdate() {
		if(start){
			LiftProcess();
		} 
	}

	/// Management of Base Height during Flight.
	void LiftProcess() {
        if(!IsOnGround){
			// Lift fades linearly with height. With EffectiveHeight 100 and the rickshaw at y =
			// 25, this gives 0.75, so the force is Lerp(0, 50, 0.75) = 37.5 times the mass when
			// EngineForce is 50; at y 100 or above it is zero.
			float upForce = 1.0f - Mathf.Clamp(rB.transform.position.y / EffectiveHeight, 0f, 1f);	
			upForce = Mathf.Lerp(0f, EngineForce, upForce) * rB.mass;	

            rB.AddForce(Vector3.up * upForce);

            if(boost){
                 // Boost adds a constant 5000 along the rickshaw's own forward axis on every
                 // physics step, on top of lift.
                 rB.AddForce(transform.TransformDirection(Vector3.forward * 5000));
            }
		}
	}

	public void smoothFlying() {
		StartCoroutine(increaseEngineForce(2));
		return;
	}

	/// <summary>
	/// Adds 10, then waits, until EngineForce reaches 50. Starting from 0 with a 2 second delay, it
	/// reaches 50 after about 8 seconds; if it is already 50 or more, nothing changes.
	/// </summary>
	IEnumerator increaseEngineForce(float delay){
		while (EngineForce < 50) {
			EngineForce = EngineForce + 10;
			yield return new WaitForSeconds(delay);
		} 
	}

    /// <summary>
    /// function for processing movement while in flight. 
    /// Pedaling (Forward power), so that goes foward
    /// Lift, is done in FixedUpdate() bcoz it involves force/power.
    /// 
    /// Turning Left right is done here in Update().
    /// </summary>
    public void movingControls() {
		if (isForward == true && IsOnGround == false) {
			// The force is applied per rendered frame, so it is scaled by the frame's share of a
			// physics step; shorter frames push proportionally less.
			rB.AddForce(transform.TransformDirection(Vector3.forward * newforwardForce * normalizedSpeed) * Time.deltaTime / Time.fixedDeltaTime);
		}
		if (isBackwards == true && IsOnGround == false){                        
			rB.AddForce(transform.TransformDirection(Vector3.forward * newforwardForce * -normalizedSpeed) * Time.deltaTime / Time.fixedDeltaTime);
		}

		if (isLeftPressed == true && IsOnGround == false) { 
            // The limit is checked before adding, so roll can overshoot by up to one
            // rotationFactor, e.g. 29 + 2 = 31.
            if( RotationZ <= 30 ){
                RotationZ = RotationZ + rotationFactor;
            }
            
            // Yaw per frame grows by turnValueFactor until TurnVal passes -1.5, then stops. With a
            // factor of 0.5, the frames turn by 0.5, 1.0 and 1.5 degrees, for 3 in total, and
            // later frames keep the heading.
            if( TurnVal > -1.5f ){
                TurnVal -= turnValueFactor;
                rB.transform.eulerAngles =  new Vector3(0f, rB.transform.eulerAngles.y + TurnVal, RotationZ);
            }
            else{
                rB.transform.eulerAngles =  new Vector3(0f, rB.transform.eulerAngles.y, RotationZ);
            }
            
		}

		if (isRightPressed == true && IsOnGround == false) {
            if( RotationZ >= -30 ){
                RotationZ = RotationZ - rotationFactor;
            }

            if( TurnVal < 1.5f ){
                TurnVal += turnValueFactor;
                rB.transform.eulerAngles =  new Vector3(0f, rB.transform.eulerAngles.y + TurnVal, RotationZ);
            }
            else{
                rB.transform.eulerAngles =  new Vector3(0f, rB.transform.eulerAngles.y, RotationZ);
            }
		}

		// With no turn button held, roll steps back toward zero by rotationFactor each frame.
		// Resetting TurnVal makes the next press start its yaw ramp again.
		if (isRightPressed == false && isLeftPressed == false) {
            if( RotationZ != 0){
                if(RotationZ > 0f){
                    RotationZ = RotationZ - rotationFactor;
                }
                else{
                    RotationZ = RotationZ + rotationFactor;
                }
                
            }

            TurnVal = 0.0f;
            rB.transform.eulerAngles = new Vector3(0f, rB.transform.eulerAngles.y, RotationZ);
		} 
	}

    /// <summary>
    /// Checks/detects collision with ground, walls and the restart check.
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)         
    {
		// The name and tag checks come first, so restart and wall triggers never mark the rickshaw
		// as grounded.
		if (other.gameObject.name.Equals("restartGameCheck")) {
			rickshawSwitcherHandler.switchRickshaw();
		
		} else if (other.gameObject.tag.Equals("Walls")) {
			warningImage.SetActive(true);
			GamePlayScript.restartButtonClick();
			Invoke("turnOffWarningImage", 3.5f);
		} else {
            IsOnGround = true;
		}
	}

	void turnOffWarningImage() {
		warningImage.SetActive(false);
	}

    /// <summary>
    /// Leaving any trigger, walls included, marks the rickshaw as airborne again.
    /// </summary>
    void OnTriggerExit()         
    {        
        IsOnGround = false;
    }

	void OnCollisionEnter(Collision collision){				
		// The sound plays only for untagged objects and is not restarted while it is still
		// playing.
		if(collision.gameObject.tag.Equals("Untagged")){
			if(!collisionSound.isPlaying)
			{
				collisionSound.Play();
			}
		}
	}

    /// <summary>
    /// Keep going forward.
    /// </summary>
    public void isForward_Down(GameObject accelerator){
        // While isNos is true, the button handlers leave newforwardForce as it is.
        if(!isNos){
            newforwardForce = 5000f;
        }
    }

    /// <summary>
    /// to revert back to Normal Speed after lifting up of finger from btn.
    /// </summary>
    public void isForward_Up(GameObject accelerator){
        if(!isNos){
            newforwardForce = 500f;
        }
    }

    /// <summary>
    /// Reverse uses its own force and switches the direction flags; releasing it restores forward
    /// motion at the base force of 500.
    /// </summary>
    public void isBackward_Down(GameObject reverse){
        if(!isNos){
            newforwardForce = 2000f;
        }
        
		isBackwards = true;
		isForward = false;
    }

    public void isBackward_Up(GameObject reverse){
        if(!isNos){
            newforwardForce = 500f;
        }
        
		isBackwards = false;
		isForward = true;
    }   

	public void LeftDown() {
        
		isLeftPressed = true;
    }

    public void LeftUp()         
    {       
        isLeftPressed = false;   
    } 

    public void RightDown()         
    {        
        isRightPressed = true;  
    } 

    public void RightUp()         
    {        
        isRightPressed = false;   
    } 

    /// <summary>
    /// For Flight Start
    /// </summary>
    void startFlying(){
        
        IsOnGround = false;

        EngineForce = 50;

		// The flag stops repeated calls from restarting the sequence: the open animation plays at
		// half speed, the wing sound follows at 0.6 s, sparks start after 0.1 s, and the fly loop
		// begins at 1.5 s.
		if (animationPlaying == false){
			animationPlaying = true;
			animationName = animationOpen; 
			animationGameObject[animationName].speed = 0.5f;
			animationGameObject.Play(animationName);
			Invoke("playWingsOpenSound", 0.6f);
            spark = StartCoroutine(enableSparkParticles(0.1f));
			Invoke("playFlyAnimation", 1.5f);
		}
	}

    void playWingsOpenSound() {
        wingsOpenSound.Play();
    }
    
    /// <summary>
    /// For Flight Stop
    /// </summary>
	void stopFlying() {
		IsOnGround = true;

		EngineForce = 0;
		// Stopping within 1.5 s of starting would otherwise let the pending fly animation replace
		// the close animation.
		CancelInvoke("playFlyAnimation");
		animationName = animationClose; 
		animationGameObject[animationName].speed = 1.0f;
		animationGameObject.Play(animationName);
        wingsCloseSound.Play();
		animationPlaying = false;
		// Clearing start halts LiftProcess until setStart is called again.
		start = false;
        StopCoroutine(spark);
	}

	void playFlyAnimation() {
			animationName = animationFly; 
			animationGameObject[animationName].speed = 1;
			animationGameObject.Play(animationName);
	}

	public void setStart(){
		start = true;
	}

    IEnumerator enableSparkParticles(float delay) {
        yield return new WaitForSeconds(delay);
        while (true) {
            for (int i = 0; i < flyingRickshawTyres.Length; i++) {
                // Every 0.1 s, each tyre's first child is cloned at that child's position and
                // rotation, and the copy is activated.
                GameObject newSpark = (GameObject)Instantiate(flyingRickshawTyres[i].transform.GetChild(0).gameObject, flyingRickshawTyres[i].transform.GetChild(0).position, flyingRickshawTyres[i].transform.GetChild(0).transform.rotation);
                newSpark.SetActive(true);
            }
            yield return new WaitForSeconds(delay);
        }
    }

}
