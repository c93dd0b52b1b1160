/*
 * Drives a 2D car by setting the back wheel joint's motor on each physics step, using accelerate
 * and reverse flags that UI callbacks set and clear. FixedUpdate also burns fuel, tilts the body
 * while airborne, sets the engine pitch, and plays skid particles when wheel speed and body speed
 * differ. The first accelerate press at the start fires a 1.7 second turbo. When fuel runs out,
 * the wheel is braked and GameOver runs three seconds later. Update eases the slow motion and
 * camera zoom back after a crash.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarScript : MonoBehaviour {

    public PhysicsMaterial2D tyres;
    public float acceleration = 2f;
    public ParticleSystem particles;
    public CircleCollider2D backWheelCollider;
    public Explosion Explosion;
    public Transform centerOfMass;
    public AudioSource audioSource;
    public WheelJoint2D backWheelJoint;
    public WheelJoint2D frontWheelJoint;
    /// <summary>
    /// speed holds the motor target with its sign flipped: it is seeded from the negated joint
    /// speed, and every motor write sets motorSpeed to -speed, so positive speed is the accelerate
    /// direction.
    /// </summary>
    public float jointLinearSpeed, speed;
    public int currentGear;
    /// <summary>
    /// maxAcceleration caps speed (6000 forward, -3000 in reverse) and is also the motor's
    /// maxMotorTorque.
    /// </summary>
    public float engineRPM, maxAcceleration = 6000, velocity;
    public Rigidbody2D physicsBody;
    public Vector2 velocity2 = Vector2.zero;
    public float fuel = 100;
    [HideInInspector]
    public bool isStarting = true;
    /// <summary>
    /// Set to -1 for reverse, 1 for accelerate or turbo, and 0 otherwise.
    /// </summary>
    float torqueDir;
    bool acceleratePressed, reversePressed;
    public bool isDestroying;
    [HideInInspector]
    public bool isTurbo;
    
	/// <summary>
	/// Clears the end-of-run state: time runs again, the body stops being kinematic, the tank is
	/// full, and the input and turbo flags are reset so the car neither drives nor boosts by itself
	/// when play resumes.
	/// </summary>
	public void Refuel() {
		Time.timeScale = 1;
		fuel = 100;
		physicsBody.isKinematic = false;
		GameManager.Instance.playGUI.SetActive(true);
		acceleratePressed = false;
		reversePressed = false;
		isStarting = false;
		isTurbo = false;
	}
    
    void Start() {
        Time.timeScale = 1;
        GameManager.Instance.playGUI.SetActive(true);
        audioSource = gameObject.GetComponent<AudioSource>();
        physicsBody = gameObject.GetComponent<Rigidbody2D>();
        physicsBody.centerOfMass = centerOfMass.localPosition;
    }

    public void Accelerate() {
        if (backWheelJoint == null)
            return;

        // Only the first press fires turbo, because SetTurbo clears isStarting.
        if (isStarting)
            SetTurbo();

        acceleratePressed = true;
        // Seeding speed from the wheel's current rotation makes the FixedUpdate ramp continue from
        // the wheel's actual spin.
        speed = -backWheelJoint.jointSpeed;
    }

    public void Deccelerate() {
        if (backWheelJoint == null)
            return;

        reversePressed = true;
        speed = -backWheelJoint.jointSpeed;
    }

    public void AcceleratorReleased() {
        acceleratePressed = false;
    }

    public void ReverseReleased() {
        reversePressed = false;
    }

    public void SetTurbo() {
        isTurbo = true;
        isStarting = false;
        // While isTurbo is set, no fuel burns, the pitch stays at 1 and the motor torque is 1.5
        // times normal; ResetTurbo ends this after 1.7 seconds of scaled time.
        StartCoroutine(ResetTurbo());
    }

    IEnumerator ResetTurbo() {
        yield return new WaitForSeconds(1.7f);
        isTurbo = false;
    }

    public void GameOver() {
        GameManager.Instance.isPlaying = false;
        physicsBody.isKinematic = true;
        ResumeGame.dialog = ResumeGame.DialogType.FUELOVER;
        GameManager.Instance.finishGUI.SetActive(true);
    }

    public void stopSounds() {
        if (!audioSource.mute) {
            audioSource.mute = true;
        }
        if (!particles.GetComponent<AudioSource>().mute) {
            particles.GetComponent<AudioSource>().mute = true;
        }
    }

    void Update() {
        // A crash sets timeScale to 0.4 and isDestroying; each frame moves the time scale a
        // deltaTime/4 fraction toward 1 and the zoom toward 8. This else branch runs on every
        // other frame too.
        if (isDestroying && Time.timeScale < 0.99) {
            Time.timeScale = Mathf.Lerp(Time.timeScale, 1, Time.deltaTime/4);
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 8, Time.deltaTime/2);
        } else {
            isDestroying = false;
            Camera.main.transform.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled = false;
        }
    }

    void FixedUpdate() {
        if (!GameManager.Instance.isPlaying) {
            stopSounds();
            return;
        }

        if (audioSource.mute) {
            audioSource.mute = false;
        }

        if (fuel > 100) {
            fuel = 100;
        }

        bool isGrounded = IsGrounded();

        if (backWheelJoint != null) {
            // Rim speed is radius times angular speed in radians, scaled by 0.8; for example,
            // radius 0.5 at 720 deg/s gives 0.5 × 12.57 × 0.8 ≈ 5.03.
            jointLinearSpeed = Mathf.Abs(backWheelCollider.radius * (backWheelJoint.jointSpeed * Mathf.Deg2Rad)) * 0.8f;
        }
        velocity = physicsBody.velocity.magnitude;

        if (backWheelJoint != null) {
            engineRPM = Mathf.Abs(backWheelJoint.jointSpeed / maxAcceleration);
        }
        velocity2 = physicsBody.velocity;

        // vheicle audio simulation
        if (isTurbo) {
            audioSource.pitch = 1f;
        } else {
            // The pitch target rises with body speed; at 15 units/s it is 0.4 + 0.5 = 0.9.
            audioSource.pitch = Mathf.Lerp(audioSource.pitch, 0.4f + (velocity / 30), Time.deltaTime * 3f);
        }


        // A gap above 0.7 means the wheel is spinning or locked against the ground; the isPlaying
        // check keeps the effect from restarting on each step.
        if (Mathf.Abs(jointLinearSpeed - velocity) > 0.7f && isGrounded) {
            if (!particles.isPlaying) {
                particles.GetComponent<AudioSource>().Play();
                particles.Play();
            }
        } else {
            particles.Stop();
            particles.GetComponent<AudioSource>().Stop();
        }

        // A hidden play GUI silences the engine and skips everything below. Because of this, the
        // empty-tank branch runs once, since it hides the GUI.
        if (!GameManager.Instance.playGUI.activeInHierarchy) {
            audioSource.volume = 0;
            return;
        } else {
            audioSource.volume = 0.8f;
        }

        if (fuel <= 0 && GameManager.Instance.playGUI.activeInHierarchy) {
            // A motor speed of 0 at full torque brakes the back wheel before GameOver.
            JointMotor2D backMotor = backWheelJoint.motor;
            backMotor.maxMotorTorque = maxAcceleration;
            backWheelJoint.useMotor = true;
            backMotor.motorSpeed = 0;
            backWheelJoint.motor = backMotor;
            GameManager.Instance.playGUI.SetActive(false);
            Invoke("GameOver", 3);
            return;
        }

        // Fuel burns 2 units per second while moving without turbo: 0.04 per 0.02 s step, so a
        // full tank lasts 50 seconds of motion.
        float fuelLoss = Time.fixedDeltaTime * 2;
        if (velocity > 0.2 && !isTurbo) {
            fuel = fuel - fuelLoss;
        }

        // Reverse takes priority over accelerate.
        if ( reversePressed ) {
            torqueDir = -1;
        } else if ( acceleratePressed || isTurbo) {
            torqueDir = 1;
        } else {
            torqueDir = 0;
        }       
        // On the ground the factor is 0, so only an airborne car gets a tilt torque of π × 40 / 2
        // ≈ 62.8.
        float notHaveFriciton = isGrounded == true ? 0 : 40;
        if (torqueDir != 0 && !isTurbo) {
            physicsBody.AddTorque(Mathf.PI * torqueDir * notHaveFriciton / 2, ForceMode2D.Force);
        } else {
            physicsBody.AddTorque(0);
        }

        if (isTurbo && isGrounded) {
            physicsBody.AddTorque(Mathf.PI * torqueDir * notHaveFriciton / 2, ForceMode2D.Force);
            // This pushes the car along its own down axis with 2000 units on each grounded turbo
            // step.
            physicsBody.AddForce(transform.up * -2000);
        }

        if (reversePressed && isGrounded) {
            // Each step adds acceleration × fixedDeltaTime (2 × 0.02 = 0.04) toward the -3000
            // reverse cap.
            if (speed > -maxAcceleration / 2)
                speed = speed - acceleration * Time.fixedDeltaTime;
            else
                speed = -maxAcceleration / 2;

            JointMotor2D motorf = backWheelJoint.motor;
            motorf.maxMotorTorque = maxAcceleration;
            backWheelJoint.useMotor = true;
            motorf.motorSpeed = -speed;
            backWheelJoint.motor = motorf;
        } else if (!isTurbo && acceleratePressed && isGrounded) {
            if (speed < maxAcceleration)
                speed = speed + acceleration * Time.fixedDeltaTime;
            else
                speed = maxAcceleration;

            JointMotor2D motorf = backWheelJoint.motor;
            motorf.maxMotorTorque = maxAcceleration;
            backWheelJoint.useMotor = true;
            motorf.motorSpeed = -speed;
            backWheelJoint.motor = motorf;
        } else if (isTurbo && isGrounded) {
            if (speed < maxAcceleration)
                speed = speed + acceleration * Time.fixedDeltaTime;
            else
                speed = maxAcceleration;

            JointMotor2D motorf = backWheelJoint.motor;
            // Turbo raises the torque limit to 9000 while using the same speed ramp as normal
            // acceleration.
            motorf.maxMotorTorque = maxAcceleration * 1.5f;
            backWheelJoint.useMotor = true;
            motorf.motorSpeed = -speed;
            backWheelJoint.motor = motorf;
        } else if (isGrounded) {
            // When no input is held, speed decays toward 0 at half the ramp rate and the motor
            // turns off, so the wheel rolls freely.
            speed = Mathf.MoveTowards(speed, 0, Time.fixedDeltaTime * acceleration / 2);

            JointMotor2D motorf = backWheelJoint.motor;
            motorf.maxMotorTorque = maxAcceleration;
            backWheelJoint.useMotor = false;
        }
    }

    bool IsGrounded() {
        // The grounded state comes from the BackWheel component on the back wheel's object.
        return backWheelCollider.GetComponent<BackWheel>().isGrounded;
    }

    public void Explode() { 
        if(this.Explosion!=null)
        {
            this.Explosion.enabled = true;
            gameObject.GetComponent<SpriteRenderer>().color = Color.black;
            // Destroying the hinge on the TotoCollision object detaches it from the car.
            HingeJoint2D head = FindObjectOfType<TotoCollision>().gameObject.GetComponent<HingeJoint2D>();
            Destroy(head);
            this.Explosion.StartExplode();
        }
    }
}
