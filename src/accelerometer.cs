/*
 * Flies a drone from device tilt or an on-screen slider. Public handlers step the game through
 * start, engine start, take-off and flight. Each frame, Update reads Input.acceleration:
 * InputAccelerometer sets yaw, pitch and roll, then DroneMovementHandler adds thrust, tilt turns
 * and torque, while FixedUpdate adds lift that fades with height once taken off. movingSpeed is
 * the shared speed value: the brake and race coroutines lower and raise it, and it drives forward
 * thrust, flying-sound pitch and volume, and the speed bar. Tutorial voice lines play only while
 * the PlayerPrefs key isPlayed is 1, and Tutorial3 sets it to 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class accelerometer : MonoBehaviour
{
    /// <summary>
    /// Base yaw torque for isTurnRight/isTurnLeft, reduced by the size of hMove.y and multiplied by
    /// the body's mass.
    /// </summary>
    public float turnForcePercent = 1.3f;
    /// <summary>
    /// Height at which lift falls to zero; lift shrinks linearly from ground level up to this y.
    /// </summary>
    public float EffectiveHeight = 100f;
    /// <summary>
    /// Lift per unit of mass at ground level. The slider raises it by 1 per frame while it is below
    /// 100 and lowers it by 1 per frame down to 0.
    /// </summary>
    public float EngineForce = 30f;
    /// <summary>
    /// Changed only at the end of DroneMovementHandler, where each component steps toward zero by
    /// fixedDeltaTime and is clamped to [-1, 1].
    /// </summary>
    Vector2 hMove = Vector2.zero;
    public AudioSource PressStartButton;
    public AudioSource UseTilt;
    public AudioSource UseUpDownButton;
    public AudioSource SlowSpeedatSharpTurns;
    public AudioSource ThatsIt;
    public AudioSource CompleteAlltheCheckpoints;
    public AudioSource HelicopterSound;

    public GameObject startcam;
    public GameObject ObjectiveDialogue;
    public AudioSource FlyingSound;
    public AudioSource TakeOffSound;
    public AudioSource TimeAlarmSound;
    /// <summary>
    /// Roll in degrees written to eulerAngles.z by the tilt turns. Left turns push it positive and
    /// right turns negative, and it eases back to 0 by 1 per frame when neither side flag is set.
    /// </summary>
    public float RotationZ = 0f;

    /// <summary>
    /// True from Start until StartMovingDrone. While true it blocks thrust, turning, tilt input and
    /// lift, and stops the flying sound.
    /// </summary>
    public bool IsOnGround = false;
    public bool isForward = false;
    public bool isBackwards = false;
    public bool isUpPressed = false;
    public bool isDownPressed = false;
    public bool ResetSlider = false;
    public float ResetValue;
    /// <summary>
    /// Chooses the pitch source: the slider when true, the device's z tilt when false. It also
    /// decides whether TakeOff shows the Throttle object.
    /// </summary>
    bool isThrottle = false;
    public Image speedImage;
    public bool isSpeedUp;
    public bool isSpeedDown;
    public bool isTurnLeft;
    public bool isTurnRight;
    public bool isRightPressed;
    public bool isLeftPressed;
    public bool RotateRight;
    public bool RotateLeft;
    public float UpDownRotationFactor;

    public float speed = 5f;
    public float RotationSpeed = 10;
    /// <summary>
    /// Shared speed value. StartGame sets it to 0, StartMovingDrone ramps it to at least 100,
    /// braking lowers it to 50, and racing raises it to maxSpeed.
    /// </summary>
    public float movingSpeed = 200f;
    /// <summary>
    /// Replaced in Start for drones 1 to 3; any other drone keeps the inspector value.
    /// </summary>
    public float maxSpeed = 500f;
    public float xRot = 5f;
    public GameObject startEngineButton;
    public GameObject TakeOffButton;
    public GameObject RaceButton;
    public GameObject BrakeButton;
    public GameObject PauseButton;
    public GameObject SwitchCamButton;
    public GameObject Throttle;
    public GameObject SpeedBar;
    public Slider UpDownSlider;
    public float LiftVaue;
    public GameObject DroneModels;
    private float brakeAngle;
    /// <summary>
    /// Degrees added to yaw on every tilt-turn frame. It moves by 0.1 per frame toward -TurnFactor
    /// (left) or +TurnFactor (right), and is zeroed when neither side flag is set.
    /// </summary>
    public float TurnVal;
    public float TurnFactor;
    /// <summary>
    /// Fraction passed to Mathf.Lerp each frame for pitch and roll smoothing: 0 freezes the angle,
    /// 1 jumps straight to the target.
    /// </summary>
    public float LerpTime;
    public float maxTurnLean;
    public float maxTilt;
    /// <summary>
    /// Neutral tilt recorded by SetDefaultY and StartMovingDrone. Pitch in tilt mode is measured
    /// from defaultZ.
    /// </summary>
    public float defaultY;
    public float defaultZ;
    /// <summary>
    /// Working angles: y adds up tilt-driven yaw, while x and z are smoothed pitch and roll.
    /// InputAccelerometer writes them to the transform with scaling.
    /// </summary>
    private Vector3 euler = Vector3.zero;
    /// <summary>
    /// Set by TakeOff. It enables lift in FixedUpdate and the checks in Tutorial3.
    /// </summary>
    private bool IsTakenOff = false;
    public float turnSpeed;
    bool isStarted = false;
    /// <summary>
    /// Thrust per unit of movingSpeed along the local forward axis.
    /// </summary>
    public float newforwardForce;
    private Vector3 StartV3;
    private Vector3 FinalV3;
    private Vector3 FinalInput;

    public void okClicked()
    {
        // Records the current sideways and z tilt as a 2D start value.
        StartV3 = new Vector3(Input.acceleration.x, Input.acceleration.z, 0f);
        Debug.Log("Ok Clicked");
        Debug.Log("StartV3" + StartV3);
    }

    void Start()
    {
        // Missing keys read as 1, so a first run uses drone 1 (maxSpeed 250) and level 1.
        if(PlayerPrefs.GetInt("CurrentDrone",1)== 1)
        {
            this.maxSpeed = 250;
        }
        else if (PlayerPrefs.GetInt("CurrentDrone", 1) == 2)
        {
            this.maxSpeed = 350;
        }
        else if (PlayerPrefs.GetInt("CurrentDrone", 1) == 3)
        {
            this.maxSpeed = 450;
        }
        IsOnGround = true;
        IsTakenOff = false;
        if (PlayerPrefs.GetInt("isPlayed", 1) == 1 && PlayerPrefs.GetInt("CurrentLevel" ,1)== 1)
        {
            StartCoroutine("Tutorial");
            print("Tutorial started");
        }
    }



    /// <summary>
    /// Plays the tilt hint one second after Start on a first-run level 1.
    /// </summary>
    IEnumerator Tutorial()
    {
        yield return new WaitForSeconds(1f);

        UseTilt.Play();
    }

    /// <summary>
    /// The condition is checked when StartGame starts this coroutine, after isStarted is already
    /// true. The hint plays at 2 s, one second before StartButton shows the engine button at 3 s.
    /// </summary>
    IEnumerator Turorial2()
    {
        if (PlayerPrefs.GetInt("isPlayed", 1) == 1 && isStarted == true)
        {
            print("is started");
            yield return new WaitForSeconds(2f);
            PressStartButton.Play();
        }

    }

    /// <summary>
    /// Started by TakeOff after IsTakenOff is set. The four lines play at 1, 6, 13 and 18 seconds
    /// after take-off. Setting isPlayed to 0 turns off this and the other tutorial checks in later
    /// sessions.
    /// </summary>
    IEnumerator Tutorial3()
    {
        if(PlayerPrefs.GetInt("isPlayed", 1) == 1 && IsTakenOff == true)
        {
            yield return new WaitForSeconds(1f);
            UseUpDownButton.Play();

            yield return new WaitForSeconds(5f);
            CompleteAlltheCheckpoints.Play();

            yield return new WaitForSeconds(7f);
            SlowSpeedatSharpTurns.Play();

            yield return new WaitForSeconds(5f);
            PlayerPrefs.SetInt("isPlayed", 0);
            ThatsIt.Play();
        }
    }

    /// <summary>
    /// Shows the engine-start button 3 seconds after StartGame.
    /// </summary>
    IEnumerator StartButton()
    {
        yield return new WaitForSeconds(3);
        startEngineButton.SetActive(true);
        StopCoroutine("StartButton");
    }

    public void TakeOff()
    {
        // Pushes along the body's local up axis with 1600 units of force in the default force
        // mode.
        GetComponent<Rigidbody>().AddForce(transform.TransformDirection(Vector3.up * 1600));
        IsTakenOff = true;
        // Must run after IsTakenOff is set, because Tutorial3 tests it on its first step.
        StartCoroutine("Tutorial3");
        StartCoroutine(StartMovingDrone());
        TakeOffButton.SetActive(false);
        // The Throttle control appears only in slider mode. The other flight buttons always
        // appear.
        if (isThrottle == true)
        {
            Throttle.SetActive(true);
        }
        RaceButton.SetActive(true);
        BrakeButton.SetActive(true);
        PauseButton.SetActive(true);
        SwitchCamButton.SetActive(true);
        SpeedBar.SetActive(true);
    }

    /// <summary>
    /// Sets the flight flags at once, so thrust and lift act while the speed ramps up. movingSpeed
    /// then grows by 10 every 0.05 s until it reaches at least 100. From the 0 set in StartGame
    /// that takes 10 steps, about half a second; if it is already at 100 or more, the loop is
    /// skipped.
    /// </summary>
    IEnumerator StartMovingDrone()
    {
        isForward = true;
        IsOnGround = false;
        while (movingSpeed < 100f)
        {      
            yield return new WaitForSeconds(.05f);
            movingSpeed += 10f;
        }

        // Neutral tilt is captured again after the ramp, replacing the value taken in
        // AccelerometerControls, so the pose held at this moment counts as level.
        defaultY = Input.acceleration.normalized.y;
        defaultZ = Input.acceleration.normalized.z;

        isForward = true;
        IsOnGround = false;

        if (!IsOnGround)
        {
            FlyingSound.Play();
        }
        yield return new WaitForSeconds(1f);
        
    }

    /// <summary>
    /// Stores the current normalized tilt as neutral. It is used when entering tilt mode, so the
    /// way the device is held then reads as no pitch.
    /// </summary>
    public void SetDefaultY()
    {
        defaultY = Input.acceleration.normalized.y;
        defaultZ = Input.acceleration.normalized.z;
    }
    void FixedUpdate()
    {
        if (IsTakenOff)
            LiftProcess();
    }

    private void LiftProcess()
    {
        if (IsOnGround == false)
        {
            // Lift factor 1 - clamp(y / EffectiveHeight). Example with EngineForce 30 and
            // EffectiveHeight 100: at y = 25 the factor is 0.75, giving 22.5 × mass; at y ≥ 100
            // there is no lift; at y ≤ 0 there is full lift. Under default gravity of 9.81, lift
            // equals weight near y ≈ 67.
            float upForce = 1 - Mathf.Clamp(transform.position.y / EffectiveHeight, 0, 1);

            upForce = Mathf.Lerp(0f, EngineForce, upForce) * GetComponent<Rigidbody>().mass;

            GetComponent<Rigidbody>().AddForce(Vector3.up * upForce);
        }
    }
    public void ThrottleControls()
    {
        isThrottle = true;
        StartGame();
    }
    /// <summary>
    /// Neutral tilt is taken before starting, so tilt pitch starts out level.
    /// </summary>
    public void AccelerometerControls()
    {
         SetDefaultY();
        isThrottle = false;
        StartGame();
    }

    public void StartGame()
    {
        startcam.SetActive(true);
        ObjectiveDialogue.SetActive(false);
        // Must be set before Turorial2 starts, because that coroutine checks the flag on its
        // first, immediate step.
        isStarted = true;

        StartCoroutine("Turorial2");
        // Resets speed so the take-off ramp in StartMovingDrone starts from 0.
        movingSpeed = 0;
        StartCoroutine("StartButton");
    }

    public void SwitchControls()
    {
        // Switching to tilt mode recaptures neutral tilt. Switching to slider mode only shows the
        // Throttle control.
        if (isThrottle == true)
        {
            Throttle.SetActive(false);
            SetDefaultY();
            isThrottle = false;
        }
        else
        {
            Throttle.SetActive(true);
            isThrottle = true;
        }

        
    }

    /// <summary>
    /// Brake and race coroutines are started by name so that the release handlers can stop them by
    /// the same name. Holding a button keeps its coroutine running.
    /// </summary>
    public void BrakeButtonPressed()
    {
        StartCoroutine("BrakeApplied");
    }
    public void BrakeButtonReleased()
    {
        StopCoroutine("BrakeApplied");
    }
    public void RaceButtonPressed()
    {
        StartCoroutine("BrakeReleased");
    }
    public void RaceButtonReleased()
    {
        StopCoroutine("BrakeReleased");
    }
    IEnumerator BrakeApplied()
    {
        // Removes 10 per step down to 50 or below. A 0.001 s wait is shorter than a frame, so this
        // comes to about one step per frame: from 250, braking takes 20 frames.
        while (movingSpeed > 50f)
        {
            movingSpeed -= 10f;
            brakeAngle += 1;
            yield return new WaitForSeconds(.001f);
        }
    }

    IEnumerator BrakeReleased()
    {
        // Adds 10 per step, about one step per frame, until movingSpeed reaches or passes
        // maxSpeed.
        while (movingSpeed < maxSpeed)
        {

            movingSpeed += 10f;
            brakeAngle -= 1;
            yield return new WaitForSeconds(.001f);
        }
        StopCoroutine("BrakeReleased");

    }

    public void StartEngineClicked()
    {
        // Plays the first Animation found under the drone models, shows the take-off button and
        // starts the engine sound.
        DroneModels.GetComponentInChildren<Animation>().Play();
        startEngineButton.SetActive(false);
        TakeOffButton.SetActive(true);
        TakeOffSound.Play();
        StartCoroutine(StartDroneSound());
    }

    IEnumerator StartDroneSound()
    {
        // Fades the engine sound in from 0.1 to 0.5 in steps of 0.1 every 0.4 s, reaching 0.5
        // after 1.6 s.
        TakeOffSound.volume = .1f;
        yield return new WaitForSeconds(.4f);

        TakeOffSound.volume = .2f;
        yield return new WaitForSeconds(.4f);

        TakeOffSound.volume = .3f;
        yield return new WaitForSeconds(.4f);

        TakeOffSound.volume = .4f;
        yield return new WaitForSeconds(.4f);

        TakeOffSound.volume = .5f;
    }
    //Update is called once per frame
    void Update()
    {
        // Pitch is movingSpeed / 200 clamped to [0, 2], and volume the same clamped to [0, 1]. At
        // 100 both are 0.5; at 300 pitch is 1.5 and volume 1.
        FlyingSound.pitch = Mathf.Clamp((movingSpeed) / 200, 0, 2);
        FlyingSound.volume = Mathf.Clamp((movingSpeed) / 200, 0, 1);

        // Keeps the flying sound in line with IsOnGround every frame, whatever started or stopped
        // it.
        if(IsOnGround == true && FlyingSound.isPlaying == true)
        {
            FlyingSound.Stop();
        }
        else if (!IsOnGround && FlyingSound.isPlaying == false)
        {
            FlyingSound.Play();
        }
        // Bar fill is movingSpeed / 500 + 0.1, clamped: 0 shows 0.1, 250 shows 0.6, and 450 or
        // more fills the bar.
        speedImage.fillAmount = Mathf.Clamp01((movingSpeed) / 500f +0.1f);

        // InputAccelerometer sets all three angles first. DroneMovementHandler then, in a
        // tilt-turn branch, adds TurnVal to yaw and replaces the roll with RotationZ.
        InputAccelerometer();

        DroneMovementHandler();

       
       

        // Tilt within ±0.06 changes neither flag, so the last side chosen stays set.
        if (Input.acceleration.x > 0.06)
        {
            isRightPressed = true;
            isLeftPressed = false;
        }
        else if (Input.acceleration.x < -0.06)
        {
            isRightPressed = false;
            isLeftPressed = true;
        }

        ResetSliderFunc();
    }

    public void DroneMovementHandler()
    {
        
        

        // hMoveX and hMoveY step against the sign of hMove, so each component moves toward zero by
        // one fixed step per frame.
        var hMoveY = 0f;

        var hMoveX = 0f;

        if (hMove.y > 0)
        {
            hMoveY = -Time.fixedDeltaTime;
        }
        else if (hMove.y < 0)
        {
            hMoveY = Time.fixedDeltaTime;
        }
        if (hMove.x > 0)
        {
            hMoveX = -Time.fixedDeltaTime;
        }
        else if (hMove.x < 0)
        {
            hMoveX = Time.fixedDeltaTime;
        }

        // The slider sets these flags. Pushing it up raises lift and pushing it down lowers it,
        // one unit per frame.
        if (isSpeedUp)
        {
            if (EngineForce < 100)
            {
                EngineForce += 1;
            }
        }

        if (isSpeedDown)
        {
            EngineForce -= 1;
            if (EngineForce < 0)
            {
                EngineForce = 0;
            }
        }


        // Thrust is newforwardForce × movingSpeed along the local forward axis, and none is
        // applied on the ground. Scaling by the frame's share of a physics step keeps it the same
        // at any frame rate.
        if (isForward)
        {
            if (IsOnGround == false)
                GetComponent<Rigidbody>().AddForce(transform.TransformDirection(Vector3.forward * newforwardForce * movingSpeed) * Time.deltaTime / Time.fixedDeltaTime);
        }

        // Same thrust as forward, with speed negated.
        if (isBackwards)
        {

            if (IsOnGround == false)
                GetComponent<Rigidbody>().AddForce(transform.TransformDirection(Vector3.forward * newforwardForce * -movingSpeed) * Time.deltaTime / Time.fixedDeltaTime);
        }

        // Each band of leftward tilt has a roll window. RotationZ climbs by 2 while at or below
        // the band's lower limit and drops by 2 while above its upper limit. In the -0.12 to -0.06
        // band starting from 0, it climbs 0, 2, …, 10, 12 and then holds, since 12 lies inside the
        // 10 to 20 window. Tilt at -1 or below matches no band, and any tilt above -0.06,
        // including rightward, uses the first band.
        if (isLeftPressed)
        {
            if (IsOnGround == false)
            {
                if (Input.acceleration.x > -0.06)
                {
                    if (RotationZ <= 5)
                    {
                        RotationZ += 2f;
                    }
                    else if (RotationZ > 10)
                    {
                        RotationZ -= 2f;
                    }
                    // TurnVal shrinks by 0.1 per frame until it passes -TurnFactor, so the heading
                    // turns faster the longer the turn lasts.
                    if (TurnVal > -(TurnFactor))
                    {
                        TurnVal -= 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
                else if (Input.acceleration.x > -0.12)
                {
                    if (RotationZ <= 10)
                    {
                        RotationZ += 2f;
                    }
                    else if (RotationZ > 20)
                    {
                        RotationZ -= 2f;
                    }
                    if (TurnVal > -(TurnFactor))
                    {
                        TurnVal -= 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
                else if (Input.acceleration.x > -0.24)
                {
                    if (RotationZ <= 20)
                    {
                        RotationZ += 2f;
                    }
                    else if (RotationZ > 30)
                    {
                        RotationZ -= 2f;
                    }
                    if (TurnVal > -(TurnFactor))
                    {
                        TurnVal -= 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
                else if (Input.acceleration.x > -0.36)
                {
                    if (RotationZ <= 30)
                    {
                        RotationZ += 2f;
                    }
                    else if (RotationZ > 40)
                    {
                        RotationZ -= 2f;
                    }
                    if (TurnVal > -(TurnFactor))
                    {
                        TurnVal -= 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
                else if (Input.acceleration.x > -0.48)
                {
                    if (RotationZ <= 40)
                    {
                        RotationZ += 2f;
                    }
                    else if (RotationZ > 50)
                    {
                        RotationZ -= 2f;
                    }
                    if (TurnVal > -(TurnFactor))
                    {
                        TurnVal -= 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
                else if (Input.acceleration.x > -0.6)
                {
                    if (RotationZ <= 50)
                    {
                        RotationZ += 2f;
                    }
                    else if (RotationZ > 60)
                    {
                        RotationZ -= 2f;
                    }
                    if (TurnVal > -(TurnFactor))
                    {
                        TurnVal -= 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
                else if (Input.acceleration.x > -1)
                {
                    // The strongest band only raises roll until it reaches 60, with no upper
                    // window.
                    if (RotationZ < 60)
                    {
                        RotationZ += 2f;
                    }
                    if (TurnVal > -(TurnFactor))
                    {
                        TurnVal -= 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
            }
        }

        // Mirror of the left branch with negative roll and TurnVal rising toward TurnFactor. The
        // first band steps roll by 1 instead of 2, and tilt of 1 or more matches no band.
        if (isRightPressed)
        {
            if (IsOnGround == false)
            {
                if (Input.acceleration.x < 0.06)
                {
                    if (RotationZ > -5)
                    {
                        RotationZ -= 1f;
                    }
                    else if (RotationZ < -10)
                    {
                        RotationZ += 1f;
                    }
                    if (TurnVal < TurnFactor)
                    {
                        TurnVal += 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
                else if (Input.acceleration.x < 0.12)
                {
                    if (RotationZ > -10)
                    {
                        RotationZ -= 2f;
                    }
                    else if (RotationZ < -20)
                    {
                        RotationZ += 2f;
                    }
                    if (TurnVal < TurnFactor)
                    {
                        TurnVal += 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
                else if (Input.acceleration.x < 0.24)
                {
                    if (RotationZ > -20)
                    {
                        RotationZ -= 2f;
                    }
                    else if (RotationZ < -30)
                    {
                        RotationZ += 2f;
                    }
                    if (TurnVal < TurnFactor)
                    {
                        TurnVal += 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
                else if (Input.acceleration.x < 0.36)
                {
                    if (RotationZ > -30)
                    {
                        RotationZ -= 2f;
                    }
                    else if (RotationZ < -40)
                    {
                        RotationZ += 2f;
                    }
                    if (TurnVal < TurnFactor)
                    {
                        TurnVal += 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
                else if (Input.acceleration.x < 0.48)
                {
                    if (RotationZ > -40)
                    {
                        RotationZ -= 2f;
                    }
                    else if (RotationZ < -50)
                    {
                        RotationZ += 2f;
                    }
                    if (TurnVal < TurnFactor)
                    {
                        TurnVal += 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
                else if (Input.acceleration.x < 0.6)
                {
                    if (RotationZ > -50)
                    {
                        RotationZ -= 2f;
                    }
                    else if (RotationZ < -60)
                    {
                        RotationZ += 2f;
                    }
                    if (TurnVal < TurnFactor)
                    {
                        TurnVal += 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
                else if (Input.acceleration.x < 1)
                {
                    if (RotationZ > -60)
                    {
                        RotationZ -= 2f;
                    }
                    if (TurnVal < TurnFactor)
                    {
                        TurnVal += 0.1f;
                    }
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + TurnVal, RotationZ);
                }
            }

        }
        // With neither side set, yaw turning stops and roll eases back by 1 degree per frame; for
        // example, a roll of 12 takes 12 frames to level.
        if (isRightPressed == false && isLeftPressed == false)
        {
            TurnVal = 0;
            if (RotationZ < 0)
            {
                RotationZ += 1f;
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, RotationZ);
            }
            if (RotationZ > 0)
            {
                RotationZ -= 1f;
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, RotationZ);
            }


        }

        if (isTurnRight)
        {
            if (IsOnGround == true)
                print("Cant Turn Right On Ground");
            else
            {
                print("Turning Right");
                // Torque about local y is (turnForcePercent - |hMove.y|) × mass. With 1.3, hMove.y
                // = 0 and mass 2, that is 2.6, negated for a left turn.
                var turnAmount = (turnForcePercent - Mathf.Abs(hMove.y)) * GetComponent<Rigidbody>().mass;
                GetComponent<Rigidbody>().AddRelativeTorque(0f, turnAmount, 0f);

            }
        }
        if (isTurnLeft)
        {
            if (IsOnGround == true)
                print("Cant Turn Left On Ground");
            else
            {
                print("Turning Left");
                var turnAmount = -(turnForcePercent - Mathf.Abs(hMove.y)) * GetComponent<Rigidbody>().mass;
                GetComponent<Rigidbody>().AddRelativeTorque(0f, turnAmount, 0f);
            }
        }

        // Applies the step toward zero after the turns above have read hMove.
        hMove.x += hMoveX;
        hMove.x = Mathf.Clamp(hMove.x, -1f, 1f);

        hMove.y += hMoveY;
        hMove.y = Mathf.Clamp(hMove.y, -1f, 1f);
    }

    /// <summary>
    /// Releasing the slider starts ResetSliderFunc, which slides it back to centre over the
    /// following frames.
    /// </summary>
    public void OnSliderUp()
    {
        ResetSlider = true;
    }

    /// <summary>
    /// Each frame, moves the slider ResetValue closer to 0 and snaps it to 0 once it is within
    /// ResetValue. For example, -0.5 with ResetValue 0.2 goes -0.3, -0.1, 0, and then the flag
    /// clears.
    /// </summary>
    void ResetSliderFunc()
    {
        if (ResetSlider == true)
        {
            if (UpDownSlider.value < -ResetValue)
            {
                UpDownSlider.value = UpDownSlider.value + ResetValue;
            }
            else if (UpDownSlider.value > ResetValue)
            {
                UpDownSlider.value = UpDownSlider.value - ResetValue;
            }
            else
            {
                UpDownSlider.value = 0;
            }

            if (UpDownSlider.value == 0)
            {
                ResetSlider = false;
            }
        }
    }

    public void SliderValChange()
    {
        // A negative slider value means "up": it raises EngineForce. A positive value lowers it,
        // and 0 clears all four flags.
        if (UpDownSlider.value < 0)
        {
            isUpPressed = true;
            isDownPressed = false;
            isSpeedUp = true;
            isSpeedDown = false;
        }
        else if (UpDownSlider.value > 0)
        {
            isDownPressed = true;
            isUpPressed = false;
            isSpeedUp = false;
            isSpeedDown = true;
        }
        else if (UpDownSlider.value == 0)
        {
            isUpPressed = false;
            isDownPressed = false;
            isSpeedUp = false;
            isSpeedDown = false;
        }
    }

    public void InputAccelerometer()
    {
        
        if (IsOnGround == false)
        {
            // Yaw builds up only while sideways tilt is between -0.9 and 0.9. Multiplying by
            // timeScale stops it, and drives the pitch and roll targets to 0, when time is paused.
            if (Input.acceleration.x < 0.9)
            {
                if (Input.acceleration.x > -0.9)
                {
                    euler.y += Input.acceleration.x * turnSpeed * Time.timeScale;
                }
            }

            if (isThrottle == true)
            {
                // Slider pitch target is value / 2 × maxTilt. With maxTilt 10 and the slider at
                // -1, euler.x moves toward -5, which is written as -45 degrees after the ×9 below.
                euler.x = Mathf.Lerp(euler.x, (UpDownSlider.value / 2) * maxTilt * Time.timeScale, LerpTime);
            }
            else
            {
                // In tilt mode, pitch is updated only when raw z tilt is outside ±0.05; otherwise
                // it keeps its last value.
                if (Input.acceleration.z > 0.05 || Input.acceleration.z < -0.05)
                {
                    euler.x = Mathf.Lerp(euler.x, -(Input.acceleration.z - defaultZ) * maxTilt * Time.timeScale, LerpTime);
                }
            }
            euler.z = Mathf.Lerp(euler.z, Input.acceleration.x * maxTurnLean * Time.timeScale, LerpTime);
            // Pitch is scaled by 9 and roll by -3 when applied.
            transform.eulerAngles = new Vector3(euler.x * 9, euler.y, -euler.z * 3);
        }
    }


}
