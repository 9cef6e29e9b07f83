/*
 * Drives a side-scrolling runner character with Unity physics. Update turns arrow keys and mouse
 * drags into four one-shot swipe flags, and FixedUpdate reads them every physics step: it casts
 * rays around the body, sets velocity for ground, stairs, belt, ladder, slider and circling
 * states, picks an animation, and clears the flags at its end. Static counters count down by one
 * per step, so a state such as ladder or belt lasts only while its counter is kept above zero.
 * Landing arms ground actions such as the jump and the turn-around, and touching the floor
 * restores the air actions: the double jump, the two boosts and the dive. On death, whether from a
 * wall hit or from DieByMine, a ragdoll posed like the body replaces the character, and the
 * character's object is destroyed.
 */
using System;
using UnityEngine;
using Scoreloop.CoreSocial;

//all acrobatics are here
public class RunnerController : MonoBehaviour
{
    //sounds
    public AudioClip boneCrush;
    public AudioClip jumpSound;
    public AudioClip flySound;
    public AudioClip bounceSound;
    public AudioClip swishSound;
    public AudioClip stepSound;
    public AudioClip slideSound;
    public AudioClip rollSound;
    public AudioClip doubleJumpSound;
    public AudioClip slidingSound;
    /// <summary>
    /// Its emission is on only while the 1.3-unit down ray hits something, so dust shows only while
    /// the runner is grounded.
    /// </summary>
    public ParticleSystem dustParticle;
    /// <summary>
    /// Emits only while the floor under the short down ray is tagged horizontalSlide.
    /// </summary>
    public ParticleSystem fireParticle;
    /// <summary>
    /// Spawned at the dust particle's position on ground jumps, wall bounces and wall deaths, and
    /// at the body on double jumps.
    /// </summary>
    public GameObject jetpackParticle;
    /// <summary>
    /// Spawned by the mid-air boost that turns the runner to the right.
    /// </summary>
    public GameObject boostLeftParticle;
    /// <summary>
    /// Spawned by the mid-air boost that turns the runner to the left.
    /// </summary>
    public GameObject boostRightParticle;
    /// <summary>
    /// Spawned when a downward dive starts in the air.
    /// </summary>
    public GameObject diveParticle;

    /// <summary>
    /// Game time before which no new step sound plays; each step sound pushes it 0.25 s ahead.
    /// </summary>
    float stepSoundOffset;
    /// <summary>
    /// FixedUpdate maps Right to a sign of +1 and Left to -1 for every horizontal speed it sets.
    /// </summary>
    public enum Directions
    {
        Right = 0,
        Left = 1
    }


    /// <summary>
    /// Shared across instances and counted down once per FixedUpdate, so ladder behaviour holds
    /// only while the value stays positive.
    /// </summary>
    public static int isOnLadderCounter = 0;
    //additional button handling and gravity setup
    public float additionalGravity = -1.0f;
    private bool wasJumping = true;
    //direction of the character
    public Directions direction;

    //object which points on the character's spawn point
    public GameObject spawnPoint;

    //will be 2 if the character is after the first jump
    private int jumpTime;
    //timeout for bounce object
    private float bounceTime;
    //character states
    private bool isStartJumping;
    //character object
    public GameObject animatedObject;

    //killer things activating it
    public bool isDead;
    //if playe keeping touching too long - breaking the game
    private int touchOverburn;

    //is character rotating or not
    public bool isRotating;
    //runs over in case of character's rotation (angle of body)
    private float roundRotation;
    //character's rotation object
    public GameObject rotatorObject;
    //character's rotation angle with center in rotator object
    private int rotateAngle;
    //character's ragdoll
    public GameObject ragdollPrefab;
    //created?
    private bool ragdollCreated;
    /// <summary>
    /// Origin of the explosion force applied to the ragdoll's bodies; only set by DieByMine.
    /// </summary>
    private Vector3 explosionPosition;
    /// <summary>
    /// Chooses the ragdoll's launch: an explosion force when true, or a scaled copy of the body's
    /// velocity when false.
    /// </summary>
    private bool isExploded;
    /// <summary>
    /// Set to 960 while circling and cleared by floor contact or a bounce; while positive it stops
    /// the normal ground speed from being applied.
    /// </summary>
    public static int isOnRotateCounter;
    public static int isOnMovingCounter;
    public static int isOnSlidingCounter;
    /// <summary>
    /// Gates the ladder: set when landing on a floor or leaving a circle, and cleared by a fresh
    /// tap on a ladder so the runner drops off.
    /// </summary>
    private bool wasOnTheFloor;

    //active belt direction
    public static Directions beltDirection;
    //the end of the level, the increasing number
    private int endCounter;
    //animation
    private GameObject endLevelAnimation;
    public GameObject endLevelAnimationPrefab;
    bool startSoundPlayed = false;
    bool facingWall = false;
    /// <summary>
    /// Slow mode may hold only until this game time; each new sighting of a wall ahead restarts the
    /// window.
    /// </summary>
    float freezTimer = -1.0f;
    float freezTimerDurationWall = 0.2f;


    /// <summary>
    /// The four swipe flags are public, set by Update, and cleared at the end of each FixedUpdate
    /// or on mouse release, so each one acts for at most one physics step.
    /// </summary>
    public bool swipeUp;
    public bool swipeRight;
    public bool swipeLeft;
    public bool swipeDown;
    /// <summary>
    /// Allows one double jump per airtime; cleared whenever the down ray hits the floor.
    /// </summary>
    bool doubleJumped = false;
    private bool boostedLeft;
    private bool boostedRight;
    private int stuckCounter;
    private CapsuleCollider capsule;
    bool fakeTap = true;
    /// <summary>
    /// In survival play the normal ground speed becomes 13 × 1.2 = 15.6 instead of 13.
    /// </summary>
    public bool isSurvival;
    private float startMouseY;
    private float startMouseX;
    private bool alreadySwiped;
    /// <summary>
    /// True from the first held frame of a press until release, so the drag's start point is
    /// recorded only once per press.
    /// </summary>
    private bool onceDown = false;
    private float nextSlideSoundTime;
    /// <summary>
    /// Game time before which the slide snap to the floor is skipped; a jump sets it 0.2 s ahead so
    /// the runner can leave the slide.
    /// </summary>
    private float ableToVerticalSlideRepos;

    /// <summary>
    /// Resets the shared pause flag and the ladder, belt and slider counters, because static fields
    /// keep their values across scene loads.
    /// </summary>
    void Start()
    {
        GameController.isPaused = false;
        isOnLadderCounter = 0;
        isOnMovingCounter = 0;
        isOnSlidingCounter = 0;
        // FixedUpdate switches this capsule's height while the roll animation plays.
        capsule = (CapsuleCollider)this.GetComponent(typeof(CapsuleCollider));
        fireParticle.enableEmission = false;
        alreadySwiped = false;
        // Seeds the drag origin so the first held frame does not compare against zero.
        startMouseX = Input.mousePosition.x;
        startMouseY = Input.mousePosition.y;
    }


    //code for going through circle
    Vector3 RandomCircle(Vector3 center, float radius)
    {
        if (direction == Directions.Right)
        {
            rotateAngle -= 4;
        }
        if (direction == Directions.Left)
        {
            rotateAngle += 4;
        }

        if (rotateAngle < 0)
        {
            GameController.PlaySound(swishSound);
            direction = Directions.Left;
        }
        if (rotateAngle > 360)
        {
            GameController.PlaySound(swishSound);
            direction = Directions.Right;
        }

        //calculate rotation formula
        Vector3 pos;
        pos.x = center.x + radius * Mathf.Sin(rotateAngle * Mathf.Deg2Rad);
        pos.y = center.y + radius * Mathf.Cos(rotateAngle * Mathf.Deg2Rad);
        // Forces the result onto the z = 0 play plane, whatever the center's depth.
        pos.z = 0;
        return pos;
    }

    void Update()
    {
        // The swipe threshold is a fraction of the screen size. On wide screens with an aspect
        // ratio above 1.6, such as 1920×1080 (1.78), it rises to 0.1, so a vertical drag needs 108
        // px there.
        float sensor = 0.06f;
        if ((float)Screen.width / (float)Screen.height > 1.6f)
        {
            sensor = 0.1f;
        }

        // Key presses set the same flags as drags and stay set until FixedUpdate consumes them or
        // the mouse is released.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            swipeLeft = true;
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            swipeRight = true;
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            swipeUp = true;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            swipeDown = true;
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            fakeTap = true;
        }
        if (Input.GetMouseButton(0) && !onceDown)
        {
            onceDown = true;
            startMouseY = Input.mousePosition.y;
            startMouseX = Input.mousePosition.x;
            alreadySwiped = false;
        }
        // Only one swipe is recognised per press, because alreadySwiped stays true until release.
        // Vertical drags are tested first, so a diagonal drag past both thresholds counts as up or
        // down.
        if (Input.GetMouseButton(0) && !alreadySwiped)
        {
            // Mouse y grows upward, so a start value below the current one by more than the
            // threshold means the finger moved up.
            if (startMouseY / Screen.height - Input.mousePosition.y / Screen.height < -sensor)
            {
                swipeUp = true;
                startMouseX = Input.mousePosition.x;
                startMouseY = Input.mousePosition.y;
                alreadySwiped = true;
            }
            else if (startMouseY / Screen.height - Input.mousePosition.y / Screen.height > sensor)
            {
                swipeDown = true;
                startMouseX = Input.mousePosition.x;
                startMouseY = Input.mousePosition.y;
                alreadySwiped = true;
            }
            else if (startMouseX / Screen.width - Input.mousePosition.x / Screen.width < -sensor)
            {
                swipeRight = true;
                startMouseX = Input.mousePosition.x;
                startMouseY = Input.mousePosition.y;
                alreadySwiped = true;
            }
            else if (startMouseX / Screen.width - Input.mousePosition.x / Screen.width > sensor)
            {
                swipeLeft = true;
                startMouseX = Input.mousePosition.x;
                startMouseY = Input.mousePosition.y;
                alreadySwiped = true;
            }
        }
        else
        {
            startMouseX = Input.mousePosition.x;
            startMouseY = Input.mousePosition.y;
        }
        // Releasing the button drops any swipe flag not yet consumed and re-arms detection for the
        // next press.
        if (Input.GetMouseButtonUp(0))
        {
            onceDown = false;
            alreadySwiped = false;
            swipeLeft = false;
            swipeUp = false;
            swipeRight = false;
            swipeDown =false;
            startMouseY = Input.mousePosition.y;
            startMouseX = Input.mousePosition.x;
        }

    }
    /// <summary>
    /// Takes no argument, so it acts the same on pausing and on resuming: it mutes the chained
    /// music and pauses the game only if a run is in progress.
    /// </summary>
    void OnApplicationPause()
    {
        ChainMusic.instance.suppress = true;
        if (GameController.gameState == GameController.GameState.RUNNING)
        {
            GameController.isPaused = true;
        }
    }

    /// <summary>
    /// Like OnApplicationPause, it reacts the same way to gaining and to losing focus.
    /// </summary>
    void OnApplicationFocus()
    {
        ChainMusic.instance.suppress = true;
        if (GameController.gameState == GameController.GameState.RUNNING)
        {
            GameController.isPaused = true;
        }
    }


    void FixedUpdate()
    {
        // The collider is shortened to 1 while the roll (land) animation plays, so the runner fits
        // under lower obstacles.
        if (animatedObject.animation.IsPlaying("land"))
        {
            capsule.height = 1f;
        }
        else
        {
            capsule.height = 1.668564f;
        }

        // Each counter is a lease measured in physics steps; for example, circling sets the rotate
        // counter to 960, and without floor contact it expires 960 steps later.
        if (isOnLadderCounter > 0)
        {
            isOnLadderCounter--;
        }
        if (isOnMovingCounter > 0)
        {
            isOnMovingCounter--;
        }
        if (isOnRotateCounter > 0)
        {
            isOnRotateCounter--;
        }
        if (isOnSlidingCounter > 0)
        {
            isOnSlidingCounter--;
        }


        //if game is not started character is 'rotating'
        if (GameController.preStart)
        {
            dustParticle.enableEmission = false;
            animatedObject.animation.Play("rotate");

            transform.position = spawnPoint.transform.position;
            rigidbody.useGravity = false;

            isStartJumping = false;
            jumpTime = 100;
        }
        else
        {
            // Plays the fly sound once, on the first step after the pre-start phase ends.
            if (!startSoundPlayed)
            {

                startSoundPlayed = true;


                GameController.PlaySound(flySound);
            }
        }

        //ending level means that character is not falling, no moves and all about character rotating
        if (GameController.levelFinished)
        {
            dustParticle.enableEmission = false;
            endCounter++;
            rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
            if (endCounter > 20 && endCounter < 60)
            {
                animatedObject.animation.Play("give");

            }
            else
            {
                if (endCounter > 70)
                {
                    rigidbody.useGravity = false;
                    collider.enabled = false;
                    // The end-level prefab is spawned once; on each later step the runner is moved
                    // onto the child that carries its Animation and turned to face the camera.
                    if (endLevelAnimation == null)
                    {
                        GameController.PlaySound(jumpSound);
                        GameController.PlaySound(flySound);
                        GameObject endLevelAnimationGameObject = (GameObject)Instantiate(endLevelAnimationPrefab, this.transform.position, this.transform.rotation);
                        endLevelAnimation = endLevelAnimationGameObject.gameObject.GetComponentInChildren<Animation>().gameObject;
                    }
                    else
                    {
                        transform.position = endLevelAnimation.transform.position;
                        animatedObject.transform.eulerAngles = new Vector3(0, 180, 0);
                    }
                    animatedObject.animation.Play("fly");
                }
                else
                {
                    animatedObject.animation.Play("standing");
                }
            }
        }
        else
        {
            if (!GameController.preStart)
            {
                //calculate all intersections with ground rays for collisions
                Vector3 downRayVector = transform.TransformDirection(Vector3.down);
                RaycastHit colliderDown;
                bool downCollision = Physics.Raycast(transform.position, downRayVector, out colliderDown, 1.3f);
                RaycastHit shortDown;
                bool shortDownCollision = Physics.Raycast(transform.position, downRayVector, out shortDown, 9.2f);
                Vector3 rightRayVector = transform.TransformDirection(Vector3.right);
                RaycastHit colliderRight;
                bool rightCollision = Physics.Raycast(transform.position, rightRayVector, out colliderRight, 2.5f);
                Vector3 leftRayVector = transform.TransformDirection(Vector3.left);
                RaycastHit colliderLeft;
                bool leftCollision = Physics.Raycast(transform.position, leftRayVector, out colliderLeft, 2.5f);
                RaycastHit rightCentralRayHit;
                bool rightCentralRayCollision = Physics.Raycast(transform.position - new Vector3(0, 0.3f, 0), rightRayVector, out rightCentralRayHit, 0.5f);
                RaycastHit leftCentralRayHit;
                bool leftCentralRayCollision = Physics.Raycast(transform.position - new Vector3(0, 0.3f, 0), leftRayVector, out leftCentralRayHit, 0.5f);

                bool sliding = false;

                //collision using sliding
                if (downCollision)
                {
                    dustParticle.enableEmission = true;
                    if (colliderDown.collider.tag == "horizontalSlide")
                    {
                        sliding = true;
                        fireParticle.enableEmission = true;
                    }
                    else
                    {
                        fireParticle.enableEmission = false;
                    }
                }
                else
                {
                    dustParticle.enableEmission = false;
                    fireParticle.enableEmission = false;
                }

                // Sign applied to every horizontal speed below: +1 facing right and -1 facing
                // left.
                float right = 1;
                if (direction == Directions.Left)
                {
                    right = -1;
                }

                //when rotator object is out of the game
                if (rotatorObject == null)
                {
                    isRotating = false;
                }


                // Ground speed factor: 1.2 in survival play or on a horizontalSlide floor,
                // otherwise 1.
                float sliderVelocity = 1.0f;
                if (isSurvival)
                {
                    sliderVelocity = 1.2f;
                }
                if (sliding)
                {
                    sliderVelocity = 1.2f;
                }

                // Touching a Block while facing it is a wall jump if a press armed bounceTime in
                // the last 0.5 s, and death otherwise. The wall jump reverses the direction, drops
                // any rotator and rotate lease, and launches the runner at (-15, 15).
                if (rightCentralRayCollision)
                {
                    //depdning on the situation wall or bounce collisions must be calculations
                    if (rightCentralRayHit.collider.tag == "Block" && bounceTime > Time.time && direction == Directions.Right)
                    {
                        if (direction == Directions.Right)
                        {
                            GameController.PlaySound(bounceSound);
                        }
                        animatedObject.animation.Play("Running");
                        jumpTime = 0;
                        direction = Directions.Left;
                        rotatorObject = null;

                        bounceTime = 0;
                        rigidbody.velocity = new Vector3(-15f, 15, 0);
                        isOnRotateCounter = 0;
                        Instantiate(jetpackParticle, dustParticle.transform.position, dustParticle.transform.rotation);

                    }
                    else if (rightCentralRayHit.collider.tag == "Block" && bounceTime <= Time.time && direction == Directions.Right)
                    {
                        isDead = true;
                        Instantiate(jetpackParticle, dustParticle.transform.position, dustParticle.transform.rotation);
                    }


                }

                // The mirror of the right-wall case: a wall jump launches at (15, 15) toward the
                // right.
                if (leftCentralRayCollision)
                {
                    //depdning on the situation wall or bounce collisions must be calculations
                    if (leftCentralRayHit.collider.tag == "Block" && bounceTime > Time.time && direction == Directions.Left)
                    {
                        if (direction == Directions.Left)
                        {
                            GameController.PlaySound(bounceSound);
                        }
                        jumpTime = 0;
                        animatedObject.animation.Play("Running");
                        rotatorObject = null;
                        direction = Directions.Right;


                        bounceTime = 0;
                        Instantiate(jetpackParticle, dustParticle.transform.position, dustParticle.transform.rotation);
                        rigidbody.velocity = new Vector3(15, 15, 0);
                        isOnRotateCounter = 0;

                    }
                    else if (leftCentralRayHit.collider.tag == "Block" && bounceTime <= Time.time && direction == Directions.Left)
                    {
                        isDead = true;
                        Instantiate(jetpackParticle, dustParticle.transform.position, dustParticle.transform.rotation);


                    }

                }

                // A Block within 2.5 units ahead opens a 0.2 s slow-mode window. The timer
                // restarts only while slow mode is off, and facingWall is cleared once no wall is
                // seen in the facing direction.
                if (!isDead && rightCollision && direction == Directions.Right)
                {
                    if (colliderRight.collider != null && (colliderRight.collider.tag == "Block") && !GameController.isSlowMode)
                    {
                        freezTimer = Time.time + freezTimerDurationWall;
                        facingWall = true;
                    }

                }
                else
                {
                    if (!isDead && leftCollision && direction == Directions.Left)
                    {
                        if (colliderLeft.collider != null && (colliderLeft.collider.tag == "Block") && !GameController.isSlowMode)
                        {
                            freezTimer = Time.time + freezTimerDurationWall;
                            facingWall = true;
                        }
                    }
                    else
                    {

                        facingWall = false;
                    }
                }


                // A press on a Block within 2.5 units ahead arms a wall jump for 0.5 s, but only
                // during the first 15 held steps of that press, so holding down cannot keep it
                // armed.
                if (!isDead && rightCollision && Input.GetMouseButton(0) && touchOverburn < 15 && direction == Directions.Right)
                {
                    if (colliderRight.collider != null && (colliderRight.collider.tag == "Block"))
                    {
                        bounceTime = Time.time + 0.5f;
                    }

                }
                else
                {
                    if (!isDead && leftCollision && Input.GetMouseButton(0) && touchOverburn < 15 && direction == Directions.Left)
                    {
                        if (colliderLeft.collider != null && (colliderLeft.collider.tag == "Block"))
                        {
                            bounceTime = Time.time + 0.5f;
                        }
                    }
                }

                //sliding object counter (while on it, there is no other moving)
                if (!isDead && isOnSlidingCounter > 0)
                {
                    float acceleratedY = rigidbody.velocity.y;
                    if (acceleratedY < -10)
                    {
                        acceleratedY = -10;
                    }
                    //acceleration
                    if (leftCollision && direction == Directions.Left)
                    {
                        rigidbody.velocity = new Vector3(rigidbody.velocity.x, acceleratedY, 0);
                    }
                    if (rightCollision && direction == Directions.Right)
                    {
                        rigidbody.velocity = new Vector3(rigidbody.velocity.x, acceleratedY, 0);
                    }
                    //collisions with walls
                    if (leftCollision)
                    {
                        if (rigidbody.velocity.x < 0 && direction == Directions.Left)
                        {
                            rigidbody.velocity = new Vector3(0, acceleratedY, 0);
                        }
                    }
                    if (rightCollision)
                    {
                        if (rigidbody.velocity.x > 0 && direction == Directions.Right)
                        {
                            rigidbody.velocity = new Vector3(0, acceleratedY, 0);
                        }
                    }
                    //slider bounce collisions
                    if (leftCollision && Input.GetMouseButton(0) && touchOverburn < 15)
                    {
                        if (colliderLeft.collider != null && (colliderLeft.collider.tag == "Slider"))
                        {
                            if (direction == Directions.Left)
                            {
                                GameController.PlaySound(bounceSound);
                            }
                            jumpTime = 0;
                            animatedObject.animation.Play("bouncejump");
                            rotatorObject = null;
                            direction = Directions.Right;

                            rigidbody.velocity = new Vector3(15f, 15f, 0);
                            isOnRotateCounter = 0;
                        }
                    }
                    if (rightCollision && Input.GetMouseButton(0) && touchOverburn < 15)
                    {
                        if (colliderRight.collider != null && (colliderRight.collider.tag == "Slider"))
                        {
                            if (direction == Directions.Right)
                            {
                                GameController.PlaySound(bounceSound);
                            }
                            animatedObject.animation.Play("bouncejump");
                            jumpTime = 0;
                            direction = Directions.Left;
                            rotatorObject = null;

                            rigidbody.velocity = new Vector3(-15f, 15f, 0);
                            isOnRotateCounter = 0;
                        }
                    }
                }

                //touching collision counter increasing
                if (Input.GetMouseButton(0))
                {
                    touchOverburn++;
                }
                if (!Input.GetMouseButton(0))
                {
                    touchOverburn = 0;
                }
                //start jumping event
                if (downCollision && !isStartJumping)
                {
                    if (colliderDown.collider.tag == "Block" || colliderDown.collider.tag == "Rotated" || sliding)
                    {
                        jumpTime = 0;
                        isStartJumping = true;
                        wasOnTheFloor = true;
                        rotatorObject = null;
                    }
                }
                // While circling, motion is set purely by position, with gravity off and velocity
                // zeroed. On the first circling step, while gravity is still on, the angle starts
                // at 0 (left) or 360 (right), both directly above the rotator. The body pitch is
                // set to the angle plus 180.
                if (isRotating && rotatorObject != null)
                {
                    if (rigidbody.useGravity)
                    {
                        if (direction == Directions.Left)
                        {
                            rotateAngle = 0;
                        }
                        if (direction == Directions.Right)
                        {
                            rotateAngle = 360;
                        }
                    }
                    roundRotation = rotateAngle + 180;
                    isOnRotateCounter = 960;
                    rigidbody.useGravity = false;
                    rigidbody.velocity = new Vector3(0, 0, 0);

                    //center rotation which can change, i don't know why unity brokes that center when scale is changed so adding offset near what normal scale value is
                    float rotatorStone = 1.75f;
                    // The radius grows with the rotator's height above the runner: a rotator 3.5
                    // units above gives 1.75 + 1 = 2.75.
                    float y = (rotatorObject.transform.position.y - transform.position.y) / 3.5f;
                    rotatorStone = rotatorStone + y;
                    transform.position = RandomCircle(rotatorObject.transform.position, rotatorStone);
                }
                else
                {
                    // On a ladder, reached only after a landing, gravity is off and vertical speed
                    // is zeroed. A press already held for 4 or more steps on arrival is pushed to
                    // 14, leaving it one step of use; a fresh tap (under 4 steps) clears
                    // wasOnTheFloor, so the next step releases the runner.
                    if (isOnLadderCounter > 0 && wasOnTheFloor)
                        //ladder
                    {
                        if (rigidbody.useGravity)
                        {
                            if (touchOverburn >= 4)
                            {
                                touchOverburn = 14;

                            }
                        }
                        rigidbody.useGravity = false;
                        rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, 0);

                        if (Input.GetMouseButton(0))
                        {
                            if (!isDead)
                            {
                                if (touchOverburn < 4)
                                {
                                    wasOnTheFloor = false;
                                }
                            }
                        }
                    }
                    else
                    {

                        // Off ladders and rotators, gravity and an upright body return, except on
                        // a slider, where gravity is left as it is.
                        if (isOnSlidingCounter <= 0)
                        {

                            roundRotation = 0;
                            rigidbody.useGravity = true;
                        }
                    }
                }

                //velocity counter and estimation
                if (!isDead && !isRotating)
                {
                    if (isOnLadderCounter > 0)
                    {
                        rigidbody.velocity = new Vector3(10f * right, rigidbody.velocity.y, 0);
                    }
                    else
                    {
                        if (isOnMovingCounter > 0)
                        {
                            if (direction == beltDirection)
                            {
                                rigidbody.velocity = new Vector3(14f * right, rigidbody.velocity.y, 0);
                            }
                            else
                            {
                                isOnMovingCounter = 0;
                                rigidbody.velocity = new Vector3(0.2f * right, rigidbody.velocity.y, 0);
                            }
                        }
                        else
                        {
                            if (isOnRotateCounter <= 0 && isOnSlidingCounter <= 0)
                            {
                                if (downCollision && colliderDown.collider.tag == "Stairs")
                                {
                                    rigidbody.velocity = new Vector3(10f * right, rigidbody.velocity.y, 0);
                                }
                                else
                                {
                                    if (downCollision)
                                    {
                                        rigidbody.velocity = new Vector3(13f * right * sliderVelocity, rigidbody.velocity.y, 0);
                                    }
                                }
                                //in the air
                                if (shortDownCollision)
                                {
                                    if (jumpTime == 0)
                                    {
                                        rigidbody.AddForce(new Vector3(0, additionalGravity, 0));
                                    }
                                }
                            }
                        }
                    }

                }
                // Holds the runner 0.8 above the slide surface each step, except within 0.2 s of a
                // jump.
                if (sliding && ableToVerticalSlideRepos < Time.time)
                {
                    transform.position = new Vector3(transform.position.x, colliderDown.point.y + 0.8f, 0);
                }

                // Plays the sliding sound at most once every 0.2 s.
                if (sliding && nextSlideSoundTime < Time.time)
                {
                    GameController.PlaySound(slidingSound);
                    nextSlideSoundTime = Time.time + 0.2f;
                }

                // Floor contact ends the rotate lease and restores the double jump and both air
                // boosts.
                if (downCollision)
                {
                    isOnRotateCounter = 0;
                    doubleJumped = false;
                    boostedLeft = false;
                    boostedRight = false;
                }

                if (swipeUp)
                {

                    // A ground jump needs the floor, a living runner, a press under 15 steps and
                    // an armed landing. On stairs facing their named side it keeps horizontal
                    // speed and rises at 20; facing the other way it launches at (25 × sign, 15),
                    // so facing left on Stairs right gives (-25, 15). Elsewhere it launches at (13
                    // × sign, 13).
                    if (downCollision && !isDead && touchOverburn < 15 && (isStartJumping))
                    {
                        if (colliderDown.collider.name == "Stairs left" && direction == Directions.Left || colliderDown.collider.name == "Stairs right" && direction == Directions.Right)
                        {
                            rigidbody.velocity = new Vector3(rigidbody.velocity.x, 20, 0);
                        }
                        else
                        {

                            if (colliderDown.collider.name == "Stairs left" && direction == Directions.Right || colliderDown.collider.name == "Stairs right" && direction == Directions.Left)
                            {
                                rigidbody.velocity = new Vector3(25f * right, 15f, 0);

                            }
                            else
                            {
                                rigidbody.velocity = new Vector3(13f * right, 13f, 0);
                            }

                        }
                        ableToVerticalSlideRepos = Time.time + 0.2f;


                        if (isStartJumping)
                        {
                            GameController.PlaySound(jumpSound);
                            Instantiate(jetpackParticle, dustParticle.transform.position, dustParticle.transform.rotation);
                        }
                        isStartJumping = false;
                        // A nonzero jumpTime turns off the extra downward force until the next
                        // landing.
                        jumpTime++;
                        wasJumping = true;
                        swipeUp = false;
                    }
                    else
                    {
                        // The double jump triggers only when upward speed is below 7, so it cannot
                        // add to a rising jump, and it sets (13 × sign, 10).
                        if (!doubleJumped && (swipeUp && !(downCollision) && !isDead))
                        {
                            if (rigidbody.velocity.y < 7f)
                            {
                                rigidbody.velocity = new Vector3(13f * right, 10f, 0);

                                if (!doubleJumped)
                                {
                                    GameController.PlaySound(doubleJumpSound);
                                    animatedObject.animation.Play("Running");
                                    Instantiate(jetpackParticle, transform.position, transform.rotation);

                                }
                                doubleJumped = true;

                            }

                        }

                    }
                }

                // When grounded and armed, an opposite swipe turns the runner around, and a down
                // swipe starts a roll unless sliding; a roll already playing is not restarted.
                if (downCollision && !isDead && touchOverburn < 15 && (isStartJumping))
                {
                    if (swipeLeft && direction == Directions.Right)
                    {
                        direction = Directions.Left;
                    }
                    else
                    {
                        if (swipeRight && direction == Directions.Left)
                        {
                            direction = Directions.Right;
                        }
                    }

                    if (swipeDown && !sliding)
                    {
                        if (!animatedObject.animation.IsPlaying("land"))
                        {
                            GameController.PlaySound(rollSound);
                            animatedObject.animation.Play("land");
                        }
                    }
                }
                else
                {
                    // In the air, a down swipe dives to -15 unless the runner is already falling
                    // at 10 or faster or a dive is playing. An opposite side swipe boosts at 17
                    // with vertical speed zeroed; each boost works once per airtime.
                    if (!downCollision && !isDead && touchOverburn < 15 && (!animatedObject.animation.IsPlaying("jumpDown")))
                    {
                        if (swipeDown)
                        {

                            if (rigidbody.velocity.y > -10)
                            {
                                GameController.PlaySound(doubleJumpSound);
                                Instantiate(diveParticle, transform.position, transform.rotation);
                                animatedObject.animation.Play("jumpDown");
                                rigidbody.velocity = new Vector3(rigidbody.velocity.x, -15f, 0);
                            }
                        }

                        if (swipeLeft && !boostedLeft && direction == Directions.Right)
                        {
                            direction = Directions.Left;
                            rigidbody.velocity = new Vector3(-17f, 0, 0);

                            GameController.PlaySound(doubleJumpSound);
                            GameObject boostEffect = (GameObject)Instantiate(boostRightParticle);
                            boostEffect.transform.position = transform.position;
                            boostedLeft = true;


                            animatedObject.animation.Play("Running");
                        }
                        else
                        {
                            if (swipeRight && !boostedRight && direction == Directions.Left)
                            {
                                GameController.PlaySound(doubleJumpSound);
                                GameObject boostEffect = (GameObject)Instantiate(boostLeftParticle);
                                boostEffect.transform.position = transform.position;
                                animatedObject.animation.Play("Running");
                                direction = Directions.Right;
                                rigidbody.velocity = new Vector3(17, 0, 0);
                                boostedRight = true;
                            }
                        }
                    }
                }

                //tap != touch
                if (isRotating && rotatorObject != null && Input.GetMouseButton(0) && touchOverburn < 4)
                {
                    wasOnTheFloor = true;
                    GameController.PlaySound(bounceSound);
                    touchOverburn += 4;
                    Vector3 toLine = rotatorObject.transform.position - transform.position;
                    toLine = new Vector3(toLine.y, -toLine.x, 0);
                    toLine.Normalize();
                    if (direction == Directions.Right)
                    {
                        rigidbody.velocity = toLine * (20);
                    }
                    if (direction == Directions.Left)
                    {
                        rigidbody.velocity = -toLine * (20);
                    }
                    isRotating = false;
                }

                // Releasing the button disarms the ground actions and the extra downward force
                // until the next landing.
                if (Input.GetMouseButtonUp(0))
                {
                    isStartJumping = false;
                    jumpTime = 100;
                }

                //rotating animation for the body
                if (!isDead)
                {
                    if (direction == Directions.Right)
                    {
                        animatedObject.transform.eulerAngles = new Vector3(roundRotation, 90, 0);
                    }
                    if (direction == Directions.Left)
                    {
                        animatedObject.transform.eulerAngles = new Vector3(-roundRotation, -90, 0);
                    }
                    if (isRotating)
                    {
                        animatedObject.animation.Play("rotate");
                    }
                    else
                    {
                        // Animation priority: rotate while circling; on a Block, Rotated or Stairs
                        // floor, a jumpToRun after fly or bouncejump, or otherwise Running with
                        // steps at most every 0.25 s unless land or jumpToRun is playing. Then
                        // come slide, bounce on sliders, ladder, bounce while a wall jump is
                        // armed, and fly unless bouncejump or jumpDown is playing.
                        if (downCollision && !isRotating && !sliding)
                        {
                            if (colliderDown.collider.tag == "Block" || colliderDown.collider.tag == "Rotated" || colliderDown.collider.tag == "Stairs")
                            {
                                if (animatedObject.animation.IsPlaying("fly") || (animatedObject.animation.IsPlaying("bouncejump")))
                                {
                                    animatedObject.animation.Play("jumpToRun");
                                    wasJumping = false;
                                }
                                else
                                {
                                    if (!animatedObject.animation.IsPlaying("land") && !animatedObject.animation.IsPlaying("jumpToRun"))
                                    {
                                        animatedObject.animation.Play("Running");
                                        if (stepSoundOffset < Time.time)
                                        {
                                            GameController.PlaySound(stepSound);
                                            stepSoundOffset = Time.time + 0.25f;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (sliding)
                            {
                                animatedObject.animation.Play("slide");
                            }
                            else
                            {
                                if (isOnSlidingCounter > 0)
                                {
                                    animatedObject.animation.Play("bounce");
                                }
                                else
                                {
                                    if (isOnLadderCounter > 0)
                                    {
                                        animatedObject.animation.Play("ladder");
                                    }
                                    else
                                    {
                                        if (bounceTime > Time.time)
                                        {
                                            animatedObject.animation.Play("bounce");
                                        }
                                        else
                                        {
                                            if (!animatedObject.animation.IsPlaying("bouncejump")
                                                && !animatedObject.animation.IsPlaying("jumpDown"))
                                            {
                                                animatedObject.animation.Play("fly");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //mine or meteor killed the character flying in air
                if (isDead && !ragdollCreated)
                {
                    GameController.gameState = GameController.GameState.GAME_OVER;
                    ragdollCreated = true;
                    collider.isTrigger = true;
                    GameController.PlaySound(boneCrush);
                    GameObject ragdoll = (GameObject)Instantiate(ragdollPrefab, animatedObject.transform.position, animatedObject.transform.rotation);
                    CopyTransformsRecurse(animatedObject.transform, ragdoll.transform);
                    foreach (Rigidbody r in ragdoll.GetComponentsInChildren<Rigidbody>())
                    {
                        if (isExploded)
                        {
                            r.AddExplosionForce(3270f, explosionPosition, 15);
                            r.velocity = gameObject.rigidbody.velocity;

                        }
                        else
                        {
                            r.velocity = gameObject.rigidbody.velocity * 1.3f;
                        }
                    }
                    // Destroy takes effect after the frame, so the slow-mode check and flag
                    // clearing below still run this step, and the camera then follows the
                    // ragdoll's first child.
                    Destroy(gameObject);
                    Camera.mainCamera.GetComponent<SmoothFollowCamera2D>().target = ragdoll.transform.GetChild(0).transform;

                }
            }

        }

        // Slow mode holds only inside the wall window, with no wall jump armed, while alive, not
        // circling and facing a wall; a press that arms the bounce ends it.
        if (freezTimer > Time.time && bounceTime < Time.time && !isDead && !isRotating && facingWall)
        {
            GameController.isSlowMode = true;
        }
        else
        {
            GameController.isSlowMode = false;
        }

        swipeUp = false;
        swipeRight = false;
        swipeLeft = false;
        swipeDown = false;
        fakeTap = false;
    }

    /// <summary>
    /// Records the mine's position and marks an explosive death; the next FixedUpdate turns it into
    /// a ragdoll thrown from that point.
    /// </summary>
    public void DieByMine(Vector3 minePosition)
    {
        explosionPosition = minePosition;
        isDead = true;
        isExploded = true;
    }
    /// <summary>
    /// Copies world position and rotation from src to dst, then recurses into each child of dst
    /// that has a same-named child of src; children with no match keep their own pose.
    /// </summary>
    public static void CopyTransformsRecurse(Transform src, Transform dst)
    {
        dst.position = src.position;
        dst.rotation = src.rotation;
        foreach (Transform child in dst)
        {
            // Match the transform with the same name
            var curSrc = src.Find(child.name);
            if (curSrc)
                CopyTransformsRecurse(curSrc, child);
        }
    }


}
