/*
 * Drives a WheelCollider car from on-screen buttons, device tilt or a shared steering angle, and
 * it runs the lap and drift scoring. Start takes the audio sources from the soundManager object
 * and picks one of three control layouts from the CarControls preference. On each physics step,
 * FixedUpdate applies tilt or wheel steering, then either coasts or spins the wheel meshes, and
 * then updates drift points, engine pitch and skid effects. The button handlers set press flags
 * that FixedUpdate reads, and they set motor torque as speed or rev_speed times a torque factor,
 * or as zero. Trigger hits walk the car through the checkpoints, and the last lap freezes the game
 * and banks the score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class carMovementNew : MonoBehaviour
{
    //Car Movements

    public Rigidbody rb;

    public WheelCollider wheelFL;
    public WheelCollider wheelFR;
    public WheelCollider wheelRL;
    public WheelCollider wheelRR;

    public Transform trans_WheelFL;
    public Transform trans_WheelFR;
    public Transform trans_WheelRL;
    public Transform trans_WheelRR;

    /// <summary>
    /// Copied into rb.centerOfMass in Start, so the default leaves the center of mass at the
    /// rigidbody's local origin.
    /// </summary>
    public Vector3 COM = new Vector3(0, 0, 0);

    /// <summary>
    /// Full drive factor: acceleration resets s_torque to this value on each call, and motor torque
    /// is s_torque times speed.
    /// </summary>
    public float SpeedTorque;
    public float ReverseTorque;
    public float BrakeTorque;
    public float InstantBrakeTorque;
    /// <summary>
    /// Checked before speed grows, and also used as the km/h divisor for engine pitch.
    /// </summary>
    public float MaxSpeed;
    /// <summary>
    /// Reverse keeps building while rev_speed is at or above minus this value, so it can pass the
    /// limit by one step.
    /// </summary>
    public float MaxSpeedForReverse;

    /// <summary>
    /// Accumulated drive multiplier, not a measured velocity: acceleration raises it, while
    /// coasting and HandBrake lower it, and a forward brake sets it to 0.
    /// </summary>
    public float speed;
    /// <summary>
    /// Zero or negative. Braking from a stop drives it down, and BrakeReleased returns it to 0.
    /// </summary>
    public float rev_speed;

    public float CarSteerAngle;
    /// <summary>
    /// Clamped to the range -2 to 2, and the steer angle is TurnValue times CarSteerAngle, so
    /// CarSteerAngle 15 allows up to 30 degrees.
    /// </summary>
    private float TurnValue;

    /// <summary>
    /// Rate scale for every speed and rev_speed change, with each step multiplied by
    /// Time.smoothDeltaTime.
    /// </summary>
    public float carPickup;

    private bool directionBtnPressed;
    private bool hand_brakeBtnPressed;
    /// <summary>
    /// FixedUpdate coasts only when both the accelerator and brake flags are false, and a held
    /// handbrake also stops the coasting decay.
    /// </summary>
    private bool brakeBtnPressed;
    private bool acce_BtnPressed;
    //Car Movements



    public int Car_Drift_Points;
    /// <summary>
    /// Grows on each fence collision and is subtracted from drift points at the finish.
    /// </summary>
    private float penaltyPoints;

    private int finalPenalty;
    private int totalScore;

    public Text driftValue;
    public Text penaltyValue;
    public Text lapValue;
    public Text levelCompleted_totalscoreTxt;
    public Text levelCompleted_driftValue;
    public Text levelCompleted_penaltyValue;
    public Text levelCompleted_finishedTime;

    public GameObject startingPoint;
    public GameObject endingPoint;
    public GameObject checkPoint1;
    public GameObject checkPoint2;
    public GameObject checkPoint3;
    public GameObject MainCamera;
    public GameObject LevelCompletedPanel;
    public GameObject leftDirBtn;
    public GameObject rightDirBtn;
    public GameObject steeringWheelImg;
    public GameObject brakeBtn;

    float temp_brake;
    /// <summary>
    /// Working torque factor that acclerationReleased lowers while coasting.
    /// </summary>
    float s_torque;
    /// <summary>
    /// Laps finished, shown in lapValue.
    /// </summary>
    private int  lapNo;
    WheelFrictionCurve side_friction_FrontWheel;
    /// <summary>
    /// WheelFrictionCurve is a struct, so the turn handlers copy a wheel's curve, edit the copy and
    /// assign it back.
    /// </summary>
    WheelFrictionCurve side_friction_RearWheel;
    private float pitchEngine;

    public AudioSource skidSound;
    public AudioSource engineSound;
    public AudioSource crashSound;

    public AudioClip bg_sound_for_levels;

    public GameObject break_Left_Light;
    public GameObject break_Right_Light;

    public GameObject LeftSmoke;
    public GameObject RightSmoke;

    // Use this for initialization
    void Start()
    {
        // Requires a scene object named soundManager, because these AudioSources are borrowed from
        // it rather than assigned in the inspector.
        skidSound = GameObject.Find("soundManager").GetComponent<soundManager>().skid;
        engineSound = GameObject.Find("soundManager").GetComponent<soundManager>().engin;
        crashSound = GameObject.Find("soundManager").GetComponent<soundManager>().crash;
        // Swaps the shared background clip for this level's music before playing it.
        GameObject.Find("soundManager").GetComponent<soundManager>().bg.clip = bg_sound_for_levels;
        GameObject.Find("soundManager").GetComponent<soundManager>().bg.Play();
        engineSound.Play();

        rb.centerOfMass = COM;
        // Coasting starts from full torque.
        s_torque = SpeedTorque;

       // Value 1 is tilt, 2 is the steering wheel, and any other value is left and right buttons.
       // A missing key reads as 0, so it falls through to the buttons.
       int _carControls = PlayerPrefs.GetInt("CarControls");

        if (_carControls == 1)
        {
            steeringWheelImg.SetActive(false);
            leftDirBtn.SetActive(false);
            rightDirBtn.SetActive(false);
            // With no steering control on screen, the brake button moves to the left side, given
            // in canvas local units.
            brakeBtn.GetComponent<RectTransform>().localPosition = new Vector3(-780, -320, 0);
        }
        else if (_carControls == 2)
        {
            steeringWheelImg.SetActive(true);
            leftDirBtn.SetActive(false);
            rightDirBtn.SetActive(false);
            brakeBtn.GetComponent<RectTransform>().localPosition = new Vector3(480, -320, 0);
        }
        else
        {
            steeringWheelImg.SetActive(false);
            leftDirBtn.SetActive(true);
            rightDirBtn.SetActive(true);
            brakeBtn.GetComponent<RectTransform>().localPosition = new Vector3(480, -320, 0);
        }
    }

    private void OnEnable()
    {
        // Before the countdown ends, the drift display is reset to 0.
        if (GameObject.Find("GameManager").GetComponent<GameManagerScript>().countDownDone == false)
        {

            driftValue.text = "0";
        }
            
    }

    void FixedUpdate()
    {
        // Read again on every step, so a changed preference takes effect without reloading.
        switch (PlayerPrefs.GetInt("CarControls"))
        {
            case 1: // accelerator controls
                move_acceleration_sensor();
                break;
            case 2: // steering wheel controls
                // Constant.steeringWheelAngle is written by whatever drives the wheel image, and
                // this only copies it to the front wheels.
                wheelFL.steerAngle = Constant.steeringWheelAngle;
                wheelFR.steerAngle = Constant.steeringWheelAngle;
                // The mesh keeps its x spin and z angle, while its y angle becomes the steer angle
                // minus the current z angle.
                trans_WheelFL.localEulerAngles = new Vector3(trans_WheelFL.localEulerAngles.x, wheelFL.steerAngle - trans_WheelFL.localEulerAngles.z, trans_WheelFL.localEulerAngles.z);
                trans_WheelFR.localEulerAngles = new Vector3(trans_WheelFR.localEulerAngles.x, wheelFR.steerAngle - trans_WheelFR.localEulerAngles.z, trans_WheelFR.localEulerAngles.z);
                break;
            // Button steering happens in TurnLeft and TurnRight when they are called, so nothing
            // runs here.
            case 3: //move controls
                break;
        }

        // With neither pedal held the car coasts. Otherwise the wheel meshes spin, so they turn
        // only while a pedal is held.
        if (acce_BtnPressed == false && brakeBtnPressed == false)
        {
            acclerationReleased();
        }
        else
        {
            WheelRotaion();
            temp_brake = 0;
        }

        // Runs every step in this order: bank or grow drift points, set engine pitch, then update
        // the skid sound and smoke.
        driftCount();
        carSoundEngine();

        driftSound();
    }


    public void acceleration()
    {
        acce_BtnPressed = true;
        // Clears all brake torque so that no leftover brake fights the motor.
        wheelFL.brakeTorque = 0;
        wheelFR.brakeTorque = 0;
        wheelRL.brakeTorque = 0;
        wheelRR.brakeTorque = 0;

        // Restores full torque, so the next coast starts its decay from SpeedTorque again.
        s_torque = SpeedTorque;

        // During the countdown, speed and torque are left unchanged.
        if (GameObject.Find("GameManager").GetComponent<GameManagerScript>().countDownDone == true)
        {
            // The check comes before the add, so speed can pass MaxSpeed once. For example, with
            // MaxSpeed 50, speed 49.9, carPickup 1 and a 0.02 s step, speed becomes 50.3.
            if (speed <= MaxSpeed)
            {
                speed = speed + carPickup * Time.smoothDeltaTime * 20;
            }
            // All four wheels are driven.
            wheelFL.motorTorque = s_torque * speed;
            wheelFR.motorTorque = s_torque * speed;
            wheelRL.motorTorque = s_torque * speed;
            wheelRR.motorTorque = s_torque * speed;
        }
    }

    /// <summary>
    /// Speed decays only while above 5. Once at or below 5 it is held, so the car keeps rolling
    /// with motor torque s_torque * speed. Torque drops 80 per call to a floor of 20: SpeedTorque
    /// 340 gives 260, 180, 100, 20, and 300 gives 220, 140, 60, 20, then stays at 20.
    /// </summary>
    public void acclerationReleased()
    {
        acce_BtnPressed = false;
        // Nothing changes during the countdown, or while the brake or handbrake is held.
        if (GameObject.Find("GameManager").GetComponent<GameManagerScript>().countDownDone == true)
            if (brakeBtnPressed == false && hand_brakeBtnPressed == false)
            {
                if (speed > 0)
                {
                    if (speed > 5f)
                    {
                        // Decays four times faster than acceleration builds speed (80 against 20).
                        speed = speed - carPickup * Time.smoothDeltaTime * 80;
                    }
                    else if (speed == 5)
                    {
                        speed = 5f;
                        temp_brake = 0;
                    }
                }

                if (s_torque > 0)
                {
                    if (s_torque > 100)
                    {
                        s_torque = s_torque - 80f;
                    }
                    else
                    {
                        s_torque = 20f;
                    }
                }

                // Reapplies the reduced factor so the car keeps rolling on lower torque.
                wheelFL.motorTorque = s_torque * speed;
                wheelFR.motorTorque = s_torque * speed;
                wheelRL.motorTorque = s_torque * speed;
                wheelRR.motorTorque = s_torque * speed;

                Debug.Log(s_torque);
            }
    }

   

    public void HandBrake()
    {
        // Works only while moving forward. It brakes the rear wheels only, and the front motor
        // torque is left unchanged.
        if (rb.velocity.magnitude >= 0.1f && speed > 0)
        {
            // Lowers speed at the same rate that acceleration raises it.
            speed = speed - carPickup * Time.smoothDeltaTime * 20;

            wheelRL.motorTorque = 0;
            wheelRR.motorTorque = 0;
            wheelRL.brakeTorque = BrakeTorque;
            wheelRR.brakeTorque = BrakeTorque;

            // Set only when the brake took hold, and while it is true the coasting decay is
            // skipped.
            hand_brakeBtnPressed = true;
        }
    }

    /// <summary>
    /// Turns both brake lights on. Moving forward, braking zeroes speed and locks all four
    /// wheels. Nearly stopped or already reversing, it releases the brakes and builds reverse
    /// torque instead.
    /// </summary>
    public void brake()
    {
		break_Left_Light.SetActive(true);
		break_Right_Light.SetActive(true);

        // Forward case: the car is moving and speed is positive.
        if (rb.velocity.magnitude >= 0.1f && speed > 0)
            {
                speed = 0;

                wheelFL.motorTorque = 0;
                wheelFR.motorTorque = 0;
                wheelRL.motorTorque = 0;
                wheelRR.motorTorque = 0;
                wheelFL.brakeTorque = InstantBrakeTorque;
                wheelFR.brakeTorque = InstantBrakeTorque;
                wheelRL.brakeTorque = InstantBrakeTorque;
                wheelRR.brakeTorque = InstantBrakeTorque;
            }
            else if (rb.velocity.magnitude < 0.1f || rev_speed < 0)
            {
                // Reached when the car is nearly still or already reversing. Because rev_speed is
                // below 0 once reversing starts, this branch stays active as reverse velocity
                // grows.
                wheelFL.brakeTorque = 0;
                wheelFR.brakeTorque = 0;
                wheelRL.brakeTorque = 0;
                wheelRR.brakeTorque = 0;

                // With MaxSpeedForReverse 10, rev_speed -9.9 still passes and steps lower, for
                // example to -10.3.
                if (rev_speed >= -1f * MaxSpeedForReverse)
                {
                    rev_speed = rev_speed - carPickup * Time.smoothDeltaTime * 20;
                }

                // A negative rev_speed gives negative motor torque, which drives the car backward.
                wheelFL.motorTorque = ReverseTorque * rev_speed;
                wheelFR.motorTorque = ReverseTorque * rev_speed;
                wheelRL.motorTorque = ReverseTorque * rev_speed;
                wheelRR.motorTorque = ReverseTorque * rev_speed;
        }
            // Set even when neither branch ran, so a held brake always blocks coasting.
            brakeBtnPressed = true;

    }

    public void HandBrakeReleased()
    {
        // Clears only the rear brakes, so front brake torque from brake stays until BrakeReleased.
        hand_brakeBtnPressed = false;

        wheelRL.brakeTorque = 0;
        wheelRR.brakeTorque = 0;
    }

    /// <summary>
    /// Leaves speed as it is, so after a forward stop the car stays at 0 until acceleration builds
    /// it again.
    /// </summary>
    public void BrakeReleased()
    {
		break_Left_Light.SetActive(false);
		break_Right_Light.SetActive(false);
        brakeBtnPressed = false;
        wheelFL.motorTorque = 0;
        wheelFR.motorTorque = 0;
        wheelRL.motorTorque = 0;
        wheelRR.motorTorque = 0;

        // Only reverse is reset, and a positive rev_speed is not touched.
        if (rev_speed < 0)
        {
            rev_speed = 0;
        }

        wheelFL.brakeTorque = 0;
        wheelFR.brakeTorque = 0;
        wheelRL.brakeTorque = 0;
        wheelRR.brakeTorque = 0;
    }

    public void TurnLeft() 
    {
        directionBtnPressed = true;
        // Moves by 40 times smoothDeltaTime per call. At 0.02 s that is 0.8, so the wheels reach
        // the -2 clamp on the third call (-0.8, -1.6, -2.4).
        TurnValue = TurnValue - 0.5f * Time.smoothDeltaTime * 80;
        if (TurnValue < -2)
        {
            TurnValue = -2f;
        }

        // Loosens rear grip (extremumSlip 3, stiffness 0.5) while steering, so the rear can slide,
        // and both rear wheels get the same curve.
        side_friction_RearWheel = wheelRL.sidewaysFriction;
        side_friction_RearWheel.extremumSlip = 3;
        side_friction_RearWheel.stiffness = 0.5f;
        wheelRL.sidewaysFriction = side_friction_RearWheel;
        wheelRR.sidewaysFriction = side_friction_RearWheel;

        // Direct steer: a TurnValue of -2 with CarSteerAngle 15 gives -30 degrees.
        wheelFL.steerAngle = TurnValue * CarSteerAngle;
        wheelFR.steerAngle = TurnValue * CarSteerAngle;
        trans_WheelFL.localEulerAngles = new Vector3(trans_WheelFL.localEulerAngles.x, wheelFL.steerAngle - trans_WheelFL.localEulerAngles.z, trans_WheelFL.localEulerAngles.z);
        trans_WheelFR.localEulerAngles = new Vector3(trans_WheelFR.localEulerAngles.x, wheelFR.steerAngle - trans_WheelFR.localEulerAngles.z, trans_WheelFR.localEulerAngles.z);
    }

    public void TurnRight() 
    {
        directionBtnPressed = true;
        // Mirror of TurnLeft, clamped at +2.
        TurnValue = TurnValue + 0.5f * Time.smoothDeltaTime * 80;
        if (TurnValue > 2)
        {
            TurnValue = 2f;
        }

        side_friction_RearWheel = wheelRL.sidewaysFriction;
        side_friction_RearWheel.extremumSlip = 3;
        side_friction_RearWheel.stiffness = 0.5f;
        wheelRL.sidewaysFriction = side_friction_RearWheel;
        wheelRR.sidewaysFriction = side_friction_RearWheel;

        wheelFL.steerAngle = TurnValue * CarSteerAngle;
        wheelFR.steerAngle = TurnValue * CarSteerAngle;
        trans_WheelFL.localEulerAngles = new Vector3(trans_WheelFL.localEulerAngles.x, wheelFL.steerAngle - trans_WheelFL.localEulerAngles.z, trans_WheelFL.localEulerAngles.z);
        trans_WheelFR.localEulerAngles = new Vector3(trans_WheelFR.localEulerAngles.x, wheelFR.steerAngle - trans_WheelFR.localEulerAngles.z, trans_WheelFR.localEulerAngles.z);

    }

    public void DirectionBtnReleased() 
    {
        // Restores rear grip to extremumSlip 0.6 and stiffness 1.8.
        side_friction_RearWheel = wheelRL.sidewaysFriction;
        side_friction_RearWheel.extremumSlip = 0.6f;
        side_friction_RearWheel.stiffness = 1.8f;
        wheelRL.sidewaysFriction = side_friction_RearWheel;
        wheelRR.sidewaysFriction = side_friction_RearWheel;

        directionBtnPressed = false;
        // Steering snaps straight at once instead of easing back.
        TurnValue = 0;
        wheelFL.steerAngle = 0;
        wheelFR.steerAngle = 0;
        trans_WheelFL.localEulerAngles = new Vector3(trans_WheelFL.localEulerAngles.x, wheelFL.steerAngle - trans_WheelFL.localEulerAngles.z, trans_WheelFL.localEulerAngles.z);
        trans_WheelFR.localEulerAngles = new Vector3(trans_WheelFR.localEulerAngles.x, wheelFR.steerAngle - trans_WheelFR.localEulerAngles.z, trans_WheelFR.localEulerAngles.z);
    }

    void move_acceleration_sensor()
    {

        // Tilt steering uses the x axis of Input.acceleration.
        var dir = Input.acceleration.x;

        // A dead zone of plus or minus 0.01 centers the wheels. Outside it, the steer angle is x
        // times 100, so a tilt of 0.25 gives 25 degrees with no clamp.
        if (dir < -0.01f)
        {
            wheelFL.steerAngle = dir * 100;
            wheelFR.steerAngle = dir * 100;
            trans_WheelFL.localEulerAngles = new Vector3(trans_WheelFL.localEulerAngles.x, wheelFL.steerAngle - trans_WheelFL.localEulerAngles.z, trans_WheelFL.localEulerAngles.z);
            trans_WheelFR.localEulerAngles = new Vector3(trans_WheelFR.localEulerAngles.x, wheelFR.steerAngle - trans_WheelFR.localEulerAngles.z, trans_WheelFR.localEulerAngles.z);
        }
        else if (dir > 0.01f)
        {
            wheelFL.steerAngle = dir * 100;
            wheelFR.steerAngle = dir * 100;
            trans_WheelFL.localEulerAngles = new Vector3(trans_WheelFL.localEulerAngles.x, wheelFL.steerAngle - trans_WheelFL.localEulerAngles.z, trans_WheelFL.localEulerAngles.z);
            trans_WheelFR.localEulerAngles = new Vector3(trans_WheelFR.localEulerAngles.x, wheelFR.steerAngle - trans_WheelFR.localEulerAngles.z, trans_WheelFR.localEulerAngles.z);
        }
        else
        {
            TurnValue = 0;
            wheelFL.steerAngle = 0;
            wheelFR.steerAngle = 0;
            trans_WheelFL.localEulerAngles = new Vector3(trans_WheelFL.localEulerAngles.x, wheelFL.steerAngle - trans_WheelFL.localEulerAngles.z, trans_WheelFL.localEulerAngles.z);
            trans_WheelFR.localEulerAngles = new Vector3(trans_WheelFR.localEulerAngles.x, wheelFR.steerAngle - trans_WheelFR.localEulerAngles.z, trans_WheelFR.localEulerAngles.z);
        }
    }

    /// <summary>
    /// All four meshes spin by the front-left rpm * 6 * smoothDeltaTime degrees per step (rpm
    /// turns a minute are rpm * 6 degrees a second).
    /// </summary>
    private void WheelRotaion()
    {
        // Every mesh follows the front-left wheel's rpm, so all four spin alike.
        trans_WheelFL.Rotate(wheelFL.rpm * 6 * Time.smoothDeltaTime, 0, 0);
        trans_WheelFR.Rotate(wheelFL.rpm * 6 * Time.smoothDeltaTime, 0, 0);
        trans_WheelRL.Rotate(wheelFL.rpm * 6 * Time.smoothDeltaTime, 0, 0);
        trans_WheelRR.Rotate(wheelFL.rpm * 6 * Time.smoothDeltaTime, 0, 0);
    }

    //Drifting
    void Drift()
    {
        // Starts from the front-left curve, so the rear wheels take its other fields, then loosens
        // to extremumSlip 5 and stiffness 1.
        WheelFrictionCurve friction = wheelFL.sidewaysFriction;

        friction.extremumSlip = 5;
        friction.stiffness = 1f;

        wheelRL.sidewaysFriction = friction;
        wheelRR.sidewaysFriction = friction;

    }

    void driftRelease()
    {
        WheelFrictionCurve friction = wheelFL.sidewaysFriction;

        // Same grip values as DirectionBtnReleased.
        friction.extremumSlip = 0.6f;
        friction.stiffness = 1.8f;

        wheelRL.sidewaysFriction = friction;
        wheelRR.sidewaysFriction = friction;
    }



    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag(Constant.fenceTag))
        {
            crashSound.Play();
            // Each hit adds deltaTime times 50 times 123, so a 0.02 s frame adds 123 points and
            // longer frames add more.
            penaltyPoints = penaltyPoints + (Time.deltaTime * 50) * 123;
            // The f0 format shows the penalty rounded to a whole number.
            penaltyValue.text = penaltyPoints.ToString("f0");
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        // Only one marker is active at a time, and each trigger turns on the next one, so the
        // markers count only in order: start, checkpoints 1, 2 and 3, then the end.
        if (col.gameObject.CompareTag(Constant.startingPoint_Tag))
        {

            startingPoint.SetActive(false);
            checkPoint1.SetActive(true);
            checkPoint2.SetActive(false);
            checkPoint3.SetActive(false);
            endingPoint.SetActive(false);
        }
        else if (col.gameObject.CompareTag(Constant.checkPoint1_Tag))
        {

            startingPoint.SetActive(false);
            checkPoint1.SetActive(false);
            checkPoint2.SetActive(true);
            checkPoint3.SetActive(false);
            endingPoint.SetActive(false);
        }
        else if (col.gameObject.CompareTag(Constant.checkPoint2_Tag))
        {

            startingPoint.SetActive(false);
            checkPoint1.SetActive(false);
            checkPoint2.SetActive(false);
            checkPoint3.SetActive(true);
            endingPoint.SetActive(false);
        }
        else if (col.gameObject.CompareTag(Constant.checkPoint3_Tag))
        {

            startingPoint.SetActive(false);
            checkPoint1.SetActive(false);
            checkPoint2.SetActive(false);
            checkPoint3.SetActive(false);
            endingPoint.SetActive(true);
        }
        else if (col.gameObject.CompareTag(Constant.endingPoint_Tag))
        {
            startingPoint.SetActive(true);
            checkPoint1.SetActive(false);
            checkPoint2.SetActive(false);
            checkPoint3.SetActive(false);
            endingPoint.SetActive(false);

            // The static lap_count on GameManagerScript counts down on every pass of the ending
            // point, and lapNo counts up.
            GameManagerScript.lap_count--;
            lapNo++;
            lapValue.text = lapNo.ToString();
            // The last lap stops the timer and disables the camera controller. Setting
            // level_complete also stops drift scoring and the skid effects.
            if (GameManagerScript.lap_count == 0)
            {
                // when game play over
                Constant.TimerValue = false;
                GetComponent<MSCameraController>().enabled = false;
                Constant.level_complete = true;


                // The coroutine lets the car roll on for a moment before it stops.
                StartCoroutine(waitForCarMoveAhead());

            }
        }

    }

    IEnumerator waitForCarMoveAhead()
    {
        // WaitForSeconds uses scaled time, and the timeScale is still 1 here because it is set to
        // 0 only later in this coroutine.
        yield return new WaitForSeconds(1.5f);

        engineSound.Stop();
        skidSound.Stop();
        crashSound.Stop();


        // Penalty is truncated before subtracting, and the result can be negative: drift 500 minus
        // penalty 623.4 gives -123.
        totalScore = Constant.drift_points - (int)penaltyPoints;

        speed = 0;
        wheelFL.motorTorque = 0;
        wheelFR.motorTorque = 0;
        wheelRL.motorTorque = 0;
        wheelRR.motorTorque = 0;
        wheelFL.brakeTorque = InstantBrakeTorque;
        wheelFR.brakeTorque = InstantBrakeTorque;
        wheelRL.brakeTorque = InstantBrakeTorque;
        wheelRR.brakeTorque = InstantBrakeTorque;
        LevelCompletedPanel.SetActive(true);

        levelCompleted_driftValue.text = Constant.drift_points.ToString();
        levelCompleted_penaltyValue.text = penaltyPoints.ToString("f0");
        levelCompleted_totalscoreTxt.text = totalScore.ToString();
        levelCompleted_finishedTime.text = Constant.lastTime;

        // Freezes physics and scaled time while the results panel is up, and GameOverScript and
        // exitManager later restore it to 1.
        Time.timeScale = 0;


        // Adds the score to the stored TotalScore float, including a negative score.
        float total_coin = PlayerPrefs.GetFloat("TotalScore");
        total_coin = total_coin + totalScore;
        PlayerPrefs.SetFloat("TotalScore", total_coin);
    }

    void LeftRightWhenDrivingInUnity()
	{
		
        // Keyboard steering: A takes priority when both keys are held, and with neither key held,
        // each call straightens the wheels.
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
        {
            if (Input.GetKey(KeyCode.A))
            {
                TurnLeft();
            }
            else if (Input.GetKey(KeyCode.D))
            {
                TurnRight();
            }
        }
        else
        {
            DirectionBtnReleased();
        }
    }

    void carSoundEngine()
    {
        Vector3 vel = transform.GetComponent<Rigidbody>().velocity;
        // Velocity in m/s times 3.6 gives km/h.
        float mag = vel.magnitude * 3.6f;
        // Pitch is 1 plus km/h over MaxSpeed, with no clamp. For example, 20 m/s is 72 km/h, so
        // MaxSpeed 72 gives pitch 2.
        pitchEngine = mag / MaxSpeed;
        engineSound.pitch = 1 + pitchEngine;
    }

    void driftSound()
    {
        if (Constant.TimerValue)
        {
            // Acts only while the race timer runs. Rear-left friction above 0.4 turns on skid
            // sound and smoke, unless the level is complete.
            if (trans_WheelRL.GetComponent<SkidEffectScript>().curFriction > 0.4f && Constant.level_complete == false)
            {
                // The sound starts only if it is not already playing, so it is not restarted every
                // step.
                if (skidSound.isPlaying == false)
                {
                    skidSound.Play();
                }
                LeftSmoke.GetComponent<ParticleEmitter>().emit = true;
                RightSmoke.GetComponent<ParticleEmitter>().emit = true;
            }
            else
            {
                skidSound.Stop();
                LeftSmoke.GetComponent<ParticleEmitter>().emit = false;
                RightSmoke.GetComponent<ParticleEmitter>().emit = false;
            }
        }

    }




    void driftCount()
    {
        // While rear-left friction is at or above SkidAt, drift_count grows by deltaTime times
        // 500. In FixedUpdate that is the fixed step, so 0.02 s adds 10, and a 1.3 s drift adds
        // 650.
        if (trans_WheelRL.GetComponent<SkidEffectScript>().curFriction >= trans_WheelRL.GetComponent<SkidEffectScript>().SkidAt && Constant.level_complete == false)
        {
            trans_WheelRL.GetComponent<SkidEffectScript>().drift_count = trans_WheelRL.GetComponent<SkidEffectScript>().drift_count + (Time.deltaTime * 500);
            trans_WheelRL.GetComponent<SkidEffectScript>().floatingDriftTxt.text = "+" + trans_WheelRL.GetComponent<SkidEffectScript>().drift_count;
        }
        else
        {
            // When the drift ends, the count is truncated and banked into the shared drift_points,
            // then reset. After that, each step banks 0 until the next drift.
            Constant.drift_points = Constant.drift_points + (int)(trans_WheelRL.GetComponent<SkidEffectScript>().drift_count);
            driftValue.text = Constant.drift_points.ToString();
            trans_WheelRL.GetComponent<SkidEffectScript>().drift_count = 0;
            trans_WheelRL.GetComponent<SkidEffectScript>().floatingDriftTxt.text = string.Empty;
        }
    }

}
