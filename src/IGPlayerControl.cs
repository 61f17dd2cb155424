/*
 * Drives a physics-based player vehicle while the game state is "playing". Update samples input
 * and ground contact, and FixedUpdate turns them into forces on the body and wheel torques.
 * FixedUpdate also applies spin torque, starts a spin effect coroutine when rotation is fast, and
 * caps horizontal speed. The wheel objects and their hinge joints are found shortly after Start by
 * a delayed coroutine, and a separate coroutine can zoom the camera.
 */
using UnityEngine;
using System.Collections;

public class IGPlayerControl : MonoBehaviour {
	private static IGPlayerControl _igInstance;
	/// <summary>
	/// Finds the first IGPlayerControl in the scene on first use and caches it, and repeats the
	/// search only once the cached object compares equal to null.
	/// </summary>
	public static IGPlayerControl Instance{
		get{
			if(_igInstance == null){
				_igInstance = FindObjectOfType(typeof(IGPlayerControl)) as IGPlayerControl;
			}
			return _igInstance;
		}
	}
	[HideInInspector]
	public bool jump = false;				

	public float moveForce = 100f;			
	public float maxSpeed = 38f;			
	public float jumpForce = 1000f;		
	
	public float tauntProbability = 50f;	
	public float tauntDelay = 1f;			
	public float delay = 100000f;
	
	
	private int tauntIndex;					
	private Transform groundCheck;			// A position marking where to check if the player is grounded.
	
	private bool grounded = false;			//Whether or not the player is grounded.
	private Animator anim;					//Reference to the player's animator component.

	[HideInInspector]
	public bool facingRight = true;			//For determining which way the player is currently facing.
	public GameObject wheelfront;
	public GameObject wheelback;
	private HingeJoint2D front ;
	private HingeJoint2D back ;
	private JointMotor2D motor;
	public float _forward ;
	public float _ratate ;
	private bool _isSwipe = false;
	public GameObject _playerBodyFrame ;
	
	Vector2 velocity;
	IGPlayer _playerc;
	GameObject _playerJetEngine;
	bool _isMagicEffect;
	public GoldenBlaster _plasmaEmitter;
	private void Awake()
	{
		groundCheck = transform.Find("groundCheck");
	}
	/// <summary>
	/// Changes the orthographic size by 0.1 each frame until it passes 30 when zooming in or 36
	/// when zooming out, so going from 36 down to 30 takes about 60 frames; yielding a plain value
	/// resumes on the next frame.
	/// </summary>
	public IEnumerator cameraOutOrIn(bool zoomIn)
	{
		Camera _cam = FindCamera();
		GameObject _background_far = GameObject.Find("Background_far");
		if(zoomIn){
			while(_cam.orthographicSize > 30){
					_cam.orthographicSize = _cam.orthographicSize - 0.1f;
				yield return 2;
			}
		}else{
			while(_cam.orthographicSize < 36){
				_cam.orthographicSize = _cam.orthographicSize + 0.1f;
				yield return 2;
			}
		}

	}
	/// <summary>
	/// Prefers a Camera attached to this GameObject and otherwise falls back to Camera.main.
	/// </summary>
	Camera FindCamera()
	{
		if (camera)
		return camera;
		else
		return Camera.main;
	}
	void Start () {
		motor = new JointMotor2D();
		motor.maxMotorTorque=10000;
		print(" IGPlayerControl start ");
		StartCoroutine(init());

	}
	/// <summary>
	/// Waits 0.05 s before the tag lookups, then fills in only the wheel and hinge references that
	/// are still unset.
	/// </summary>
	IEnumerator init()
	{
		yield return new WaitForSeconds(0.05f);
		if(wheelfront == null){
			wheelfront = GameObject.FindWithTag("PlayerWheelFront");
		}
		if(wheelback == null){
			wheelback = GameObject.FindWithTag("PlayerWheelBack");
		}
		if(front == null){
			front = wheelfront.GetComponent<HingeJoint2D>();
			
		}
		if(back == null){
			 back = wheelback.GetComponent<HingeJoint2D>();
		}
	}
	void Update()
	{
		if(IGState.Status != PlayingStatus.playing){return ;}
		
		if(groundCheck){
			// Grounded is true when the segment from the body to the groundCheck child hits any
			// collider on the "Ground" layer; the shift turns the layer index into a mask bit.
			grounded = Physics2D.Linecast(transform.position,groundCheck.position,1<<LayerMask.NameToLayer("Ground"));
		}
			
		
		
		if(Input.GetButtonDown("Jump"))
		{
			
			jump = true;
			
		}
		
	}	

	/// <summary>
	/// Every 0.2 s it checks the spin; as soon as the absolute angular velocity drops below 300, it
	/// clears the flag, removes the effect, and sets i to 100 to leave the loop.
	/// </summary>
	IEnumerator magic(bool isLeft)
	{
		_isMagicEffect = true;
		GameObject _explosion = null ;
		if(isLeft) {
			_explosion = (GameObject)Instantiate(Resources.Load("CycloneFire"));
			_explosion.transform.position = transform.position;
		}else{
			_explosion = (GameObject)Instantiate(Resources.Load("CycloneFire_right"));
			_explosion.transform.position = transform.position;
		}
		for(int i = 0 ;i < 30;i++)
		{
			yield return new WaitForSeconds(0.2f);
			if(Mathf.Abs(rigidbody2D.angularVelocity) < 300){
				_isMagicEffect = false;
				i= 100;
				Destroy(_explosion);
				StopCoroutine("magic");
			}
			
		}
		// After 30 checks of 0.2 s (about 6 s) the effect is removed and the flag clears.
		Destroy(_explosion);
		_isMagicEffect = false;
		
	}
	void FixedUpdate ()
	{
		if(IGState.Status != PlayingStatus.playing){return ;}
		
		if( jump)
		{
			jump = false;
		}
		// Spin input is scaled by 3000; Rigidbody2D angular velocity is in degrees per second, so
		// past -600 it spawns the right-hand effect and past +600 the left one, and the flag keeps
		// a second effect from starting.
		if( Mathf.Abs(_ratate ) >0 )
		{
			rigidbody2D.AddTorque(_ratate * 3000);
			if(!_isMagicEffect){
				if(rigidbody2D.angularVelocity < -600){
					StartCoroutine(magic(false));
				}
				if(rigidbody2D.angularVelocity > 600){
					StartCoroutine(magic(true));
				}
			}
		}
		if(_forward>0 && !facingRight)
		{
			Flip();
		}else if(_forward < 0 && facingRight){
			Flip();
		}
		
		// The body gets a direct push only while grounded and under 20 units/s; above that and up
		// to maxSpeed, only wheel torque drives it.
		if( Mathf.Abs(rigidbody2D.velocity.x) < maxSpeed && Mathf.Abs(_forward)>0)
		{
			if(Mathf.Abs(rigidbody2D.velocity.x)<20 && grounded)
			{
				rigidbody2D.AddForce(Vector2.right * moveForce* _forward);		
			}
			if(wheelfront ){
				// The torque is the negative of _forward because in 2D a clockwise (negative)
				// wheel spin rolls the vehicle to the right.
				wheelfront.rigidbody2D.AddTorque(-_forward* moveForce* 1);
			}
			if(wheelback ){
				wheelback.rigidbody2D.AddTorque(-_forward* moveForce* 1);
			}

		}
		
		// Keeps the sign and clamps the magnitude: an x velocity of -45 with maxSpeed 38 becomes
		// -38, and y is left unchanged.
		if(Mathf.Abs(rigidbody2D.velocity.x) > maxSpeed)
		{
			
			rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * maxSpeed,rigidbody2D.velocity.y);
		}
	}
	

	void Flip ()
	{
	}
	public IEnumerator Taunt()
	{
		// A roll above tauntProbability (with 50, about half the time) waits tauntDelay seconds,
		// and otherwise the coroutine ends at once.
		float tauntChance = UnityEngine.Random.Range(0f,100f);
	
	    if(tauntChance > tauntProbability )
		{
			yield return new WaitForSeconds(tauntDelay);
		}
	}
	int TauntRandom()
	{
		return UnityEngine.Random.Range(0,0);
	}
}
