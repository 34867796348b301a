using UnityEngine;

/// <summary>
/// This is a simple first-person 'physics-based' player controller
/// with motor, damping, jump, wall pushing and slope/stairs mechanics.
/// It makes use of the CharacterController from UnityEngine.
/// </summary>
[RequireComponent( typeof( CharacterController ) )]
public class vp_FPSController : vp_Component
{
	/////////////////////////////////////////////////////////////
	// preferences

	// amount of opposing impact when colliding with walls
	public float PhysicsWallBounce = 0;

	// the current amount of fall speed
	public float m_FallSpeed = 0;

	/// Last fall speed in previous frame 
	public float m_LastFallSpeed = 0;

	//Highest speed reached when falling
	protected float m_HighestFallSpeed = 0;

	// Bumpyness from landing after falling
	protected float m_FallImpact = 0;

	//Check if it is under ground
	public bool is_buried = false;

	//Check if it's under water
	public bool in_water = false;

	//Check is it is on the ladder
	public bool is_ladder = false;

	//for changing controller
	public GameObject camera_obj;

	public bool is_dead = false;

	public bool is_fly = false;

	public bool is_lock_move = false;

	public bool test_grounded = false;

	//adv_tps
	private float _yaw;

	//if it is the child of a moving object, it defines the object's sync component for a prediction of updates that there will be
	public FlexiSyncTransform block_obj_sync_comp;



	/////////////////////////////////////////////////////////////
	// members

	// reference to the player character's CharacterController
	public CharacterController m_Controller = null;

	// reference to the vp_FPSPlayer component
	protected vp_FPSPlayer m_player_comp = null;

	// whether the player is currently moving forward
	public bool m_MoveForward = false;

	// whether the player is currently strafing to the left
	public bool m_MoveLeft = false;

	// whether the player is currently strafing to the right
	public bool m_MoveRight = false;

	// whether the player is currently moving backwards
	protected bool m_MoveBack = false;

	// whether the player is currently moving up
	protected bool m_MoveUp = false;

	// whether the player is currently moving down
	protected bool m_MoveDown = false;

	protected float boost_speed_time = 0;

	//start fly
	bool fow_pressed;
	bool back_pressed;
	bool left_pressed;
	bool right_pressed;

	/// <summary>
	/// how strongly the motor is pushing the player
	/// NOTE: 0.5 'feels' nice and quick. keep below 1.5 for best results
	/// </summary>
	public float MotorAcceleration = 0.5f;

	/// <summary>
	/// how much damping to apply to the motor. this is what makes
	/// the player feel less heavy. lower value = more 'slippery'.
	/// NOTE: 0.1f feels nice and tight. keep below 0.25f for best results
	/// </summary>
	public float MotorDamping = 0.1f;

	/// <summary>
	/// how much instant force to apply when a player jumps.
	/// NOTE: 0.25f makes for a nice quick jump
	/// </summary>
	public float MotorJumpForce = 0.25f;

	/// <summary>
	/// how much the Motor Acceleration should be scaled when controller is
	/// jumping or falling (0.1f to 1f)
	/// </summary>
	public float MotorAirSpeed = 0.7f;

	/// <summary>
	/// how much to scale affect speed when travelling uphill / downhill
	/// NOTE: 1f = normal speed, keep below 2f
	/// </summary>
	public float MotorSlopeSpeedUp = 1f, MotorSlopeSpeedDown = 1f;

	/// <summary>
	/// this is where all motor throttle is accumulated during a given frame
	/// before feeding it to the character controller
	/// </summary>
	public Vector3 m_MotorThrottle = Vector3.zero;

	protected float m_MoveFactor = 1.0f;

	//global player speed, set even when run and walk animation, stores gun weight

	protected float global_speed = 1.0f;

	protected float global_base_speed = 1.0f;
	

	/// <summary>
	/// determines how much the external force is damped over time.
	/// it's best to keep this value rather small (like 0.05)
	/// </summary>
	public float PhysicsForceDamping = 0.05f;
	
	/// <summary>
	/// how much force to apply to rigidbodies the player walks into
	/// </summary>
	public float PhysicsPushForce = 5.0f;

	/// <summary>
	/// scales how strongly gravity pulls the player down
	/// </summary>
	public float PhysicsGravityModifier = 0.2f;
	
	/// <summary>
	/// components of forces added to this vector will exert a constant push 
	/// on the character controller object that is damped over time. it is
	/// designed this way to allow jump, explosion, etc forces
	/// controlled by code or inspector events.
	/// </summary>
	protected Vector3 m_ExternalForce = Vector3.zero;

	/// updated grounded status in previous frame 
	protected bool m_WasGroundedLastFrame = true;
	
	//Original character's controller height
	protected float m_NormalHeight;

	//Height changed when compact
	protected float m_CompactHeight;

	//Original character's controller center
	protected Vector3 m_NormalCenter = Vector3.zero;

	//Full character controller center when compact
	protected Vector3 m_CompactCenter = Vector3.zero;

	//Compact control  bool
	protected bool m_Compact = false;


	public float FallImpact
	{
		get { return m_FallImpact; }
	}

	public Vector3 Velocity
	{
		get { return m_Controller.velocity; }
	}

	public CharacterController CharacterController
	{
		get
		{
			return m_Controller;
		}
	}

	public bool Compact
	{
		get { return m_Compact; }
		set { m_Compact = value; }
	}
	public float target_damp = 0.1f;
	public float target_damp_speed = 0.1f;

	public float target_car_speed = 0.1f;
	public float target_car_speed_delta = 0.1f;
	public float car_speed = 1.1f;
	

	/// <summary>
	/// initializes the FPSController
	/// </summary>
	private void Awake()
	{
		base.Awake();
		// cache some components and stuff
		m_Controller = gameObject.GetComponent<CharacterController>();
		m_player_comp = gameObject.GetComponent<vp_FPSPlayer>();

		m_NormalHeight = CharacterController.height;
		m_NormalCenter = new Vector3(0.0f, m_NormalHeight * 0.5f, 0.0f);
		m_CompactHeight = m_NormalHeight * 0.7f;
		m_CompactCenter = m_NormalCenter * 0.7f;

		camera_obj = GameObject.Find("FPSCamera");

		global_speed = 1.1f;
		global_base_speed = global_speed;
	}


	/// <summary>
	/// updates the input / stuff every frame
	/// </summary>
	private void Update()
	{
		base.Update();


		test_grounded = m_Controller.isGrounded;
		//proceed update only when isn't riding vehicle
		if (vp_FPSPlayer.SP.is_riding_vehicle())
		{
			return;
		}


		//check start fly by mobile button
		check_mobile_move();

		//start walk anim  to animate gun mesh
		if (m_MoveForward || m_MoveLeft || m_MoveRight || m_MoveBack)
		{
			if (m_Controller.isGrounded)
			{
				FlexiWeaponHandMove.SP.start_walk();
			}
		}
		else
		{
			FlexiWeaponHandMove.SP.stop_walk();
		}


		UpdateMoves();


		//*********************************************************************************************
		// here we are applying damping to Y values of both force and throttle.
		// reduce force to prevent it from growing substantially in midair
		Vector3 motion = Vector3.zero;

		// Divisor for per-frame damping, always at least 1 for non-negative damping. With
		// MotorDamping 0.1 and m_Delta 1 it is 1.1, so each frame keeps about 91% of the throttle.
		float d = (1.0f + MotorDamping * m_Delta);
		// Only upward throttle is damped, so a jump decays while a downward push is kept as it is.
		m_MotorThrottle.y = (m_MotorThrottle.y > 0) // if rising
							? m_MotorThrottle.y / d		// apply damping
							: m_MotorThrottle.y;		// preserve


		m_MotorThrottle.x /= d;
		m_MotorThrottle.z /= d;



		// Snaps tiny leftovers to zero so repeated division never leaves a throttle that creeps
		// forever.
		if (Mathf.Abs(m_MotorThrottle.x) < 0.0001f)
		{
			m_MotorThrottle.x = 0;
		}

		if (Mathf.Abs(m_MotorThrottle.y) < 0.0001f)
		{
			m_MotorThrottle.y = 0;
		}

		if (Mathf.Abs(m_MotorThrottle.z) < 0.0001f)
		{
			m_MotorThrottle.z = 0;
		}



		// do the same to the external force
		float e = (1.0f + PhysicsForceDamping * m_Delta);
		// External force decays the same way as throttle. With the default 0.05 and m_Delta 1
		// about 95% carries into the next frame.
		m_ExternalForce /= e;


		//check ground touching
		if (is_buried && !FmStatSharp.is_dedicated)
		{

			m_FallSpeed = 0;

			//move up to avoid being permanently in ground
			gameObject.transform.position = gameObject.transform.position + new Vector3(0, 1, 0);
		}
		else if (is_dead)
		{

			m_FallSpeed = 0;
		}
		else if (m_Controller.isGrounded && m_FallSpeed <= 0)
		{

			// Grounded with no upward speed gets a small constant pull that keeps isGrounded true.
			// With gravity -9.81 and modifier 0.2 this is about -0.0039.
			m_FallSpeed = Physics.gravity.y * (PhysicsGravityModifier * 0.002f);

		}
		else if (in_water)
		{

			// In water the fall speed is fixed rather than summed, so sinking stays slow and never
			// speeds up.
			m_FallSpeed = Physics.gravity.y * (PhysicsGravityModifier * 0.01f);

		}
		else if (is_fly)
		{

			m_FallSpeed = 0;
		}
		else if (is_ladder)
		{

			// On a ladder gravity is almost nothing, so the player hangs unless the motor moves
			// them.
			m_FallSpeed = Physics.gravity.y * (PhysicsGravityModifier * 0.0001f);
		}
		else
		{
			// accumulate gravity
			m_FallSpeed += Physics.gravity.y * (PhysicsGravityModifier * 0.002f) * m_Delta;

		}

		m_FallImpact = 0;

		// store the highest fall speed just before hitting ground
		if (m_FallSpeed < m_LastFallSpeed)
		{
			m_HighestFallSpeed = m_FallSpeed;
		}

		// if the player has landed since last frame...
		if (m_Controller.isGrounded && !m_WasGroundedLastFrame)
		{

			// store amount of impact from having hit ground
			m_FallImpact = -m_HighestFallSpeed;
			m_HighestFallSpeed = 0;
		}

		// store whether we are grounded this frame
		m_WasGroundedLastFrame = m_Controller.isGrounded;

		// reset speed accumulator if we hit ground
		if (m_Controller.isGrounded)
		{
			m_LastFallSpeed = 0;
			m_FallSpeed = 0;
		}
		else
		{
			// update the fall speed
			m_LastFallSpeed = m_FallSpeed;
		}

		// forces are applied in the following order:
		// - Force
		// - Throttle (player controlled movement)
		// - Fall (sum of accumulated gravity)
		motion += m_ExternalForce * m_Delta;
		motion += m_MotorThrottle * m_Delta;
		motion.y += m_FallSpeed * m_Delta;




		// LET PLAYER MANUALLY CLIMB STEPS BY HOLDING FORWARD
		float stepFix = 0.0f;

		// only add "step correction" if we are grounded & we are not jumping
		if (m_Controller.isGrounded && m_MotorThrottle.y <= 0.001f)
		{
			// enforce a constant "step correction" whenever the player is grounded
			// and they are are not applying an upward y-axis motor throttle
			float stepOffset = m_Controller.stepOffset;
			Vector3 sxz = new Vector3(motion.x, 0, motion.z);
			// The push down grows with horizontal speed so faster walking still sticks to the
			// slope.
			stepFix = Mathf.Max(stepOffset, sxz.magnitude);
			motion -= (stepFix * Vector3.up);
		}


		// store the x/z position before we move our character controller
		Vector3 tempPosition = Vector3.Scale(m_Controller.transform.localPosition + motion,
												new Vector3(1, 0, 1));
		// store y position for absorb up;
		float tempY = m_Controller.transform.localPosition.y + motion.y;



		//if moving target is nan, set is as 0
		motion.x = !float.IsNaN(motion.x) ? motion.x : 0;
		motion.y = !float.IsNaN(motion.y) ? motion.y : 0;
		motion.z = !float.IsNaN(motion.z) ? motion.z : 0;


		//do move character
		m_Controller.Move(motion);


		// absorb sudden change when walking up steps
		if (stepFix != 0.0f && !m_Controller.isGrounded && m_WasGroundedLastFrame)
		{
			m_Controller.Move(stepFix * Vector3.up);
		}

		// store the x/z position AFTER we moved our controller
		Vector3 newPosition = Vector3.Scale(m_Controller.transform.localPosition,
												new Vector3(1, 0, 1));

		// store y position for absorb up;
		float newY = m_Controller.transform.localPosition.y;

		// if the character controller was moved this frame
		// ...also if force was added to the controller
		if (tempPosition != newPosition)
		{
			// absorb the horizontal "bump" from the object (absorb step)
			AbsorbHorisontalForce(newPosition - tempPosition);
		}

		// if character controller was moved upwards this frame
		if (tempY > newY)
		{
			// if physics were pushing the character upwards or motor was jumping
			if (m_ExternalForce.y > 0.0f || m_MotorThrottle.y > 0.0f)
			{
				// absorb it
				AbsorbUpForce(newY - tempY);
			}
		}

		// Height and center change only when they differ, so the camera rest state is set once per
		// switch and not every frame.
		if (m_Compact)
		{
			if (CharacterController.height != m_CompactHeight)
			{
				CharacterController.height = m_CompactHeight;
				CharacterController.center = m_CompactCenter;
				m_player_comp.Camera.m_PositionSpring.RestState = vp_FPSCamera.CAMERA_POS_CROUCH;
			}
		}
		else
		{
			if (CharacterController.height != m_NormalHeight)
			{
				CharacterController.height = m_NormalHeight;
				CharacterController.center = m_NormalCenter;
				m_player_comp.Camera.m_PositionSpring.RestState = vp_FPSCamera.CAMERA_POS_DEF;
			}
		}

		// player no longer actively pushing controller so zero out throttle on Y
		if (m_Controller.isGrounded)
		{
			m_MotorThrottle.y = 0;
		}

	}




	/// <summary>
	/// after update is called each frame
	/// </summary>
	private void LateUpdate()
	{
		UpdateAdvTPS();
	}

	/// <summary>
	/// Gravity scale is set to zero while flying and FlyOff restores 0.2, so a value set in the
	/// inspector is lost after flying.
	/// </summary>
	public void FlyOn()
	{
		is_fly = true;
		PhysicsGravityModifier = 0;
		vp_FPSCamera.SP.set_fall(true);
	}

	public void FlyOff()
	{
		is_fly = false;
		PhysicsGravityModifier = 0.2f;
		vp_FPSCamera.SP.set_fall(false);
	}

	public void set_throttle_to_zero()
    {
		m_MotorThrottle = Vector3.zero;
    }

	public void check_boost_speed()
    {
		// The boost lasts 1.5 seconds counted in real frame time, then speed goes back to base.
		if (boost_speed_time > 0) {
			boost_speed_time -= Time.deltaTime;

			if (boost_speed_time <= 0)
            {
				close_boost_speed();
			}
		}
    }

	public void boost_speed()
    {
		boost_speed_time = 1.5f;

		// The boost is 1.5 times base speed, not of the current speed, so it replaces any factor
		// set earlier.
		global_speed = global_base_speed*1.5f;

		m_player_comp.play_dash_sound();

		m_player_comp.self_mesh_comp.play_dash_effect();
    }

	public void close_boost_speed()
    {
		global_speed = global_base_speed;
    }

	public void set_global_speed(float p_speed)
    {
		global_speed = global_base_speed * p_speed;
    }

	/// <summary>
	/// Rotates the stored throttle, for example to carry momentum into a new facing.
	/// </summary>
	public void set_throttle(Quaternion p_q)
    {
		m_MotorThrottle = p_q * m_MotorThrottle;
    }

	/// <summary>
	/// In ADV_TPS mode the input keys pick a yaw around the camera's heading and are then turned
	/// into a single forward move, so the character always runs facing where it goes.
	/// </summary>
	public void manage_adv_tps()
	{
		if (FlexiTpsCamera.SP.m_current_camera_setting == FlexiTpsCamera.ADV_TPS)
		{
			if (!m_MoveForward && !m_MoveLeft && !m_MoveRight && !m_MoveBack)
			{
				return;
			}

			_yaw = FlexiTpsCamera.SP.gameObject.transform.eulerAngles.y;
			// Set target yaw according to input
			if (float.IsNaN(_yaw))
			{
				_yaw = 0;
			}

			// Diagonals offset the yaw by 45 or 135 degrees; for example camera yaw 90 with back
			// and right gives 225.
			if (m_MoveForward && m_MoveLeft)
			{
				_yaw -= 45;
			}
			else if (m_MoveForward && m_MoveRight)
			{
				_yaw += 45;
			}
			else if (m_MoveBack && m_MoveLeft)
			{
				_yaw -= 135;
			}
			else if (m_MoveBack && m_MoveRight)
			{
				_yaw += 135;
			}
			else if (m_MoveForward)
			{
			}
			else if (m_MoveBack)
			{
				_yaw += 180;
			}
			else if (m_MoveLeft)
			{
				_yaw -= 90;
			}
			else if (m_MoveRight)
			{
				_yaw += 90;
			}



			m_MoveForward = true;
			m_MoveBack = false;
			m_MoveLeft = false;
			m_MoveRight = false;

			m_player_comp.control_mesh_comp.move_run();
		}
	}

	private void UpdateAdvTPS()
	{
		if (FlexiTpsCamera.SP.m_current_camera_setting == FlexiTpsCamera.ADV_TPS)
		{
			float yaw = vp_FPSPlayer.SP.gameObject.transform.rotation.eulerAngles.y;

			// The body turns 20% of the way toward the target yaw each frame, while the camera is
			// set to it at once.
			vp_FPSPlayer.SP.gameObject.transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, yaw, 0), Quaternion.Euler(0, _yaw, 0), 0.2f);

			vp_FPSCamera.SP.gameObject.transform.rotation = Quaternion.Euler(0, _yaw, 0);

			vp_FPSCamera.SP.SetAngle(_yaw, 0);
		}
	}

	/// <summary>
	/// accumulates motor throttle from the current move input
	/// </summary>
	protected void UpdateMoves()
	{
		// A dead or locked player loses all move input before any throttle is built.
		if ((is_dead || is_lock_move))
		{
			reset_move_input();
		}

		if (vp_FPSPlayer.SP.is_dash_reserved && !vp_FPSPlayer.SP.is_zoom && m_MoveForward && !vp_FPSPlayer.SP.is_dash)
		{
			vp_FPSPlayer.SP.start_dash();
		}

		// While dashing only forward is allowed, and letting go of forward ends the dash.
		if (vp_FPSPlayer.SP.is_dash)
		{
			if (m_MoveForward)
			{
				m_MoveLeft = false;
				m_MoveRight = false;
				m_MoveBack = false;
			}
			else
			{
				vp_FPSPlayer.SP.end_dash();
			}
		}

		manage_adv_tps();



		// NOTIFY THE MOTOR OF ANY WALKING STATUS CHANGES LAST FRAME

		if (m_MoveForward && m_MoveLeft || (m_MoveForward && m_MoveRight) || (m_MoveBack && m_MoveLeft) || (m_MoveBack && m_MoveRight))
        {
			// Diagonal input is scaled by 1/sqrt(2) so it is not faster than moving straight.
			m_MoveFactor = 0.70710678f;
        }
		else
        {
			m_MoveFactor = 1.0f;
        }

		// Factor build: base 2, times speed, halved when crouched, times slope or air scale, times
		// delta. For example straight walking on flat ground at speed 1.1 gives 2 × 1.1 × 1.2 =
		// 2.64 per unit of delta.
		m_MoveFactor *= 2;


		// SET MOVE SPEED
		m_MoveFactor *= global_speed;

		if (m_Compact)
		{
			m_MoveFactor /= 2;
		}


		// determine which acceleration to use depending on controller state
		if (m_Controller.isGrounded || in_water || is_fly)
		{
			m_MoveFactor *= GetSlopeMultiplier();
		}
		else
		{
			m_MoveFactor *= MotorAirSpeed;
		}

		//SET DELTAS
		m_MoveFactor *= m_Delta;



		// UPDATE ACCELERATIONS FROM KEYBOARD
		if (m_MoveForward)
		{
			if(in_water)
            {
				// Forward in water, flying or on a ladder follows the camera pitch and adds a
				// small lift of 0.011 each frame.
				m_MotorThrottle += (camera_obj.transform.forward *
								(MotorAcceleration * 0.1f) * m_MoveFactor) +
								new Vector3(0,0.011f,0);

			}
			else if (is_fly)
			{

				m_MotorThrottle += (camera_obj.transform.forward *
								(MotorAcceleration * 0.1f) * m_MoveFactor)+
								new Vector3(0,0.011f,0);

			}
			else if (is_ladder)
            {
				m_MotorThrottle += (camera_obj.transform.forward *
								(MotorAcceleration * 0.1f) * m_MoveFactor) +
								new Vector3(0, 0.011f, 0);
			}
			else if (FlexiTpsCamera.SP.m_current_camera_setting == FlexiTpsCamera.ADV_TPS)
			{

				m_MotorThrottle += (camera_obj.transform.forward *
								(MotorAcceleration * 0.1f) * m_MoveFactor);
			}
			else
            {
				m_MotorThrottle += (base.transform.TransformDirection(Vector3.forward) *
								(MotorAcceleration * 0.1f) * m_MoveFactor);
			}

		}

		if (m_MoveBack)
		{

			if (is_ladder || is_fly)
			{
				m_MotorThrottle += (-camera_obj.transform.forward *
								(MotorAcceleration * 0.1f) * m_MoveFactor) +
								new Vector3(0, 0.011f, 0);
			}
			else
			{
				m_MotorThrottle += (base.transform.TransformDirection(Vector3.back) *
								(MotorAcceleration * 0.1f) * m_MoveFactor);
			}
		}

		if (m_MoveLeft)
		{
			m_MotorThrottle += (base.transform.TransformDirection(Vector3.left) *
								(MotorAcceleration * 0.1f) * m_MoveFactor);
		}

		if (m_MoveRight)
		{
			m_MotorThrottle += (base.transform.TransformDirection(Vector3.right) *
								(MotorAcceleration * 0.1f) * m_MoveFactor);
		}



		if (m_MoveUp)
		{
			m_MotorThrottle += new Vector3(0,0.02f,0);
		}

		if (m_MoveDown)
		{
			m_MotorThrottle -= new Vector3(0, 0.003f, 0);
		}

		// When flying with no input all throttle is cleared, so the player stops at once instead
		// of drifting.
		if (is_fly && !m_MoveForward && !m_MoveLeft && !m_MoveRight && !m_MoveBack && !m_MoveUp && !m_MoveDown)
		{


			m_MotorThrottle = Vector3.zero;
		}



		// UPDATE THE MOVE ANIMATION STATE
		// this is done here so that key presses are always reflected in move state

		if (!m_MoveForward && !m_MoveBack && !m_MoveLeft && !m_MoveRight)
		{
			m_player_comp.control_mesh_comp.set_stop_anim();
		}
		else if (m_MoveLeft)
		{

			m_player_comp.control_mesh_comp.move_left();
		}
		else if (m_MoveRight)
		{
			m_player_comp.control_mesh_comp.move_right();
		}
		else if (m_MoveForward)
		{
			m_player_comp.control_mesh_comp.move_run();
		}
		else if (m_MoveBack)
		{
			m_player_comp.control_mesh_comp.move_back();
		}


		// Up and down are one-frame inputs and must be set again every frame, unlike the four
		// direction flags.
		m_MoveUp = false;
		m_MoveDown = false;
	}

	public void reset_move_input()
    {
		m_MoveForward = false;

		m_MoveLeft = false;

		m_MoveRight = false;

		m_MoveBack = false;
	}

	/// <summary>
	/// returns a modifier to be applied to throttle depending on slope direction
	/// </summary>
	protected float GetSlopeMultiplier()
	{
		// find where our velocity is in relation to terrain slope

		// positive = uphill 
		// negative = downhill
		// neutral = straight ahead or at a standstill
		float mod = 1 - (m_Controller.velocity.normalized.y / 1.4142135f);

		// filter out very small amounts of movement on y-axis
		if (Mathf.Abs(1 - mod) < 0.01f)
		{
			mod = 1.0f;
		}
		// apply selected movement type (uphill/downhill)
		else if (mod > 1.0f)
		{
			// With the default multipliers of 1 a built-in curve is used, for example 1.2 / 1.5 =
			// 0.8 going down and 0.5 × 1.2 = 0.6 going up; any other value just scales mod.
			if (MotorSlopeSpeedDown == 1.0f)
			{
				mod = (1.0f / mod) * 1.2f;
			}
			else
			{
				mod *= MotorSlopeSpeedDown;
			}
		}
		else
		{
			if (MotorSlopeSpeedUp == 1.0f)
			{
				mod *= 1.2f;
			}
			else
			{
				mod *= MotorSlopeSpeedUp;
			}
		}


		return mod;
	}

	
	
	/// <summary>
	/// adds a vector to the accumulated external force vector.
	/// hint: use for one-off stuff like explosions, jumps, etc.
	/// </summary>
	public void AddForce( Vector3 force )
	{
		m_ExternalForce += force;
	}
	public void AddForce( float x, float y, float z )
	{
		AddForce( new Vector3( x, y, z ) );
	}


	/// <summary>
	/// Jumping is done by applying an instant jump force.
	/// </summary>
	public bool Jump()
	{
		// can't jump mid-air
		if ( !m_Controller.isGrounded )
		{
			return false;
		}

		m_MotorThrottle += new Vector3( 0, MotorJumpForce, 0 );

		m_player_comp.start_jump();

		return true;

	} // vp_FPSController.Jump()
	


	/// <summary>
	/// applies forces to other rigidbodies that the character controller collides with
	/// </summary>
	protected void OnControllerColliderHit( ControllerColliderHit hit )
	{
		// The first grounded touch on layer 23 while unparented attaches the player to that
		// object's sync component. The object must have a FlexiSyncTransform.
		if ( (transform.parent == null) && hit.gameObject.layer == 23 && m_Controller.isGrounded && block_obj_sync_comp == null)
		{

			block_obj_sync_comp = hit.gameObject.GetComponent<FlexiSyncTransform>();
			block_obj_sync_comp.set_child_player(this.transform);

		}

		Rigidbody body = hit.collider.attachedRigidbody;
		if ( body == null || body.isKinematic )
			return;



		// make sure the hit isn't below mover
		Vector3 dir = hit.moveDirection;
		// Hits mostly below the mover are ignored so standing on a body does not push it.
		if ( dir.y < -0.3f )
			return;


		float force = PhysicsPushForce / (body.mass);
		
		// Velocity is set, not added, so the push replaces the body's horizontal and vertical
		// motion with a horizontal one scaled by 1 / mass.
		body.velocity = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z) * force;
		
	} // vp_FPSController.OnControllerColliderHit()
	
	
	/// <summary>
	/// bounce from horisontal collisions. Goal is to avoid sudden changes in speed.
	/// </summary>
	protected void AbsorbHorisontalForce( Vector3 impact )
	{
		// bounce character controller in opposite direction
		impact *= 1.0f + PhysicsWallBounce;

		// measure the amount of external force on each axis
		float a = Vector3.Scale( m_ExternalForce,
								 new Vector3( 1, 0, 1 ) ).sqrMagnitude;

		float e = Vector3.Scale( m_MotorThrottle,
								 new Vector3( 1, 0, 1 ) ).sqrMagnitude;

		// normalize forces to ensure correct scale
		float t = a + e;
		// The impact is split between force and throttle by each one's share of horizontal energy.
		// If both are zero this gives NaN and the method returns.
		a /= t;
		e /= t;

		// protect from deviding by zero
		if ( float.IsNaN( a ) || float.IsNaN( e ) )
        {
			return;
        }

		// apply normalized forces
		m_ExternalForce.x += (impact.x * a) / m_Delta;
		m_ExternalForce.z += (impact.z * a) / m_Delta;
		m_MotorThrottle.x += (impact.x * e) / m_Delta;
		m_MotorThrottle.z += (impact.z * e) / m_Delta;

	} // vp_FPSController.AbsorbHorisontalForce()
	
	
	/// <summary>
	/// bounce from hitting ceiling. Goal is to avoid sudden changes in speed.
	/// </summary>
	protected void AbsorbUpForce( float impact )
	{
		// measure the amount of external force on each axis
		float a = m_ExternalForce.y;
		float e = m_MotorThrottle.y;

		// normalize forces to ensure correct scale
		float t = a + e;
		// Vertical impact is split by the signed shares of force and throttle.
		a /= t;
		e /= t;

		// apply normalized forces
		m_ExternalForce.y += (impact * a) / m_Delta;
		m_MotorThrottle.y += (impact * e) / m_Delta;

	} // vp_FPSController.AbsorbUpForce()

	public void MoveForward()
    {
		m_MoveForward = true;
    }

	public void MoveBack()
    {
		m_MoveBack = true;
    }

	public void MoveLeft()
    {
		m_MoveLeft = true;
    }

	public void MoveRight()
    {
		m_MoveRight = true;
    }

	public void MoveUp()
    {
		if (is_fly)
		{
			m_MoveUp = true;
		}
    }

	public void MoveDown()
    {
		if (is_fly)
		{
			m_MoveDown = true;
		}
	}

	/// <summary>
	/// Screen-button state is turned into the same move flags as the keys each frame.
	/// </summary>
	public void check_mobile_move()
    {
		if (fow_pressed)
		{
			MoveForward();
		}

		if (back_pressed)
		{
			MoveBack();
		}

		if (left_pressed)
		{
			MoveLeft();
		}

		if (right_pressed)
		{
			MoveRight();
		}
	}

	public void start_fow()
    {
		fow_pressed = true;
    }

	public void end_fow()
	{
		fow_pressed = false;
	}

	public void start_back()
	{
		back_pressed = true;
	}

	public void end_back()
	{
		back_pressed = false;
	}

	public void start_left()
	{
		left_pressed = true;
	}

	public void end_left()
	{
		left_pressed = false;
	}

	public void start_right()
	{
		right_pressed = true;
	}

	public void end_right()
	{
		right_pressed = false;
	}

	/// <summary>
	/// sets the given position as the new Character Controller position
	/// </summary>
	public void SetPosition(UnityEngine.Vector3 position)
    {
		transform.position = position;
    }

	/// <summary>
	/// stops all motion and clears the move input
	/// </summary>
	public void Stop()
	{
		
		m_Controller.Move( Vector3.zero );
		m_MotorThrottle = Vector3.zero;
		m_ExternalForce = Vector3.zero;
		m_MoveForward = false;
		m_MoveLeft = false;
		m_MoveRight = false;
		m_MoveBack = false;
		m_MoveUp = false;
		m_MoveDown = false;
		m_FallSpeed = 0;

	}	// vp_FPSController.Stop();
	

	/// <summary>
	/// Entering a ladder sets the camera's last grounded height to zero, and leaving sets it to the
	/// current y, so a fall counts from the point of leaving.
	/// </summary>
	public void set_ladder(bool p_ladder)
    {
		if (p_ladder)
		{
			if (!is_ladder)
			{
				m_player_comp.Camera.last_grounded_height = 0f;
			}

			is_ladder = true;
		}
        else
		{
			if (is_ladder)
            {
				m_player_comp.Camera.last_grounded_height = transform.position.y;
            }

			is_ladder = false;
		}
    }

} // vp_FPSController
