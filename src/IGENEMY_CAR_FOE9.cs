/*
 * Drives a heavier enemy car that chases the player and fires missiles along curved iTween paths.
 * catchPlayer runs every 0.1 s: it sets h and the facing, checks for ground and pushes the car up
 * and in the facing direction. launchMissile runs every second and spawns a missile at _launch
 * when the player is within 100 units. Update applies wheel torque while the player is more than
 * 30 units away. TakeDamage and OnCollisionEnter2D lower _health and swap sprites through the
 * shared _hpstate.
 */
using UnityEngine;
using System.Collections;

public class IGENEMY_CAR_FOE9 : MonoBehaviour {

	public bool facingRight = true;			// For determining which way the car is currently facing.
	
	public GameObject _launch;
	public GameObject _body;
	public GameObject _wheelback;
	public GameObject _wheelfront;
	public Sprite _sprite_subhealth;
	public Sprite _sprite_injured;
	
	//****************************************************
	private float moveForce = 10000;			// Amount of force added to move the car left and right.
	public float maxSpeed = 30f;				// The fastest the car can travel in the x axis.
	public float _health = 500;
	public float damage = 20;
	
	private Transform groundCheck;			// A position marking where to check if the car is grounded.
	private bool grounded = false;			// Whether or not the car is grounded.
	
	public GameObject _avatar;
	private GameObject _player;
	
	public float h = 1;
	
	private IGHealthState _hpstate;
	
	private bool _isMove = true;
	void Awake()
	{
	    // Setting up references.
	    groundCheck = transform.Find("groundCheck");
	}
	
	/// <summary>
	/// Builds a three-point path: start, a random middle point, and end. The middle x is a random
	/// integer between the two x values after truncation, for example 12 to 49 for x values 12.7
	/// and 50.3. The middle y is the end y plus an offset from -20 to 19. iTween sends oncomplete
	/// to the moved object, so the missile's own onBombComplete handles its arrival.
	/// </summary>
	private void bomb(GameObject missile,Vector3 start, Vector3 end)
	{
		
		System.Random r = new System.Random();
		int yoffset = r.Next(-20,20);
		
		float x = r.Next((int)Mathf.Min(start.x,end.x),(int)Mathf.Max(start.x,end.x));
		float y = end.y + yoffset;
		
		Vector3[] path = {start,
					      new Vector3(x,y,0),
					      end};
		
		Hashtable options = new Hashtable();

		options.Add("path", path);
		options.Add("easeType", iTween.EaseType.linear);
		options.Add("speed", 60f);
		options.Add("orienttopath", true);
		options.Add("oncomplete", "onBombComplete");

		iTween.MoveTo(missile, options);
	}
	private void onBombComplete()
	{
		print(" ---- onBombComplete ");
	}
	// Use this for initialization
	void Start () {
		
		_player = IGState.getPlayer();
		
		if (_avatar){
			IGUINavigationBar.Instance.AddAvatar(_avatar, transform);
		}
		StartCoroutine(catchPlayer());
		StartCoroutine(launchMissile());
		
	}
	private IEnumerator launchMissile()
	{ 
		while (true)
		{
			// The wait comes before the check, so the first missile appears no sooner than one
			// second after Start.
			yield return new WaitForSeconds(1f);
			if (_player!=null){
				// The range is measured from the launch point, not from the car body. The missile
				// is aimed at the player's position at the moment of launch.
				if (Vector2.Distance(_launch.transform.position, _player.transform.position)<100){
					GameObject _go = IGState.loadObject("_ENEMY/ENEMY_CAR_FOE9_MISSILE");
					_go.transform.position = _launch.transform.position;
					float distince = Vector2.Distance(_player.transform.position, transform.position);
					print(" distince = " + distince);
					bomb(_go,_launch.transform.position,_player.transform.position);
				}
			}
		}
	}
	private IEnumerator catchPlayer()
	{ 
		float _angle = 0;
		Vector3 _axis = new Vector3();
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			transform.rotation.ToAngleAxis(out _angle, out _axis);
			if (_player==null){
				continue;
			}
			// Direction is held within 20 units, but the push below and the wheel torque in Update
			// both stop within 30 units.
			if (Vector2.Distance(transform.position, _player.transform.position)>20){
				if (transform.position.x<_player.transform.position.x){
					h = -1;
				}else{
					h = 1;
				}
				if (h > 0 && facingRight){
					Flip();
				}else if (h < 0 && !facingRight){
					Flip();
				}
			}
			if (groundCheck!=null){
				grounded = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground"));
			}
			
			if ( _isMove & grounded){
				if (Mathf.Abs(rigidbody2D.velocity.x) < maxSpeed/2 && Vector2.Distance(transform.position, _player.transform.position)>30 ){
					Vector2 __force = Vector2.zero;
					// The push follows facingRight instead of h: (5000, 5000) when facing right
					// and (-5000, 5000) otherwise, so it always has an upward part.
					if (facingRight){
						__force = new Vector2(0.5f,0.5f) * moveForce;
					}else{
						__force = new Vector2(-0.5f,0.5f) * moveForce;
					}
					rigidbody2D.AddForce(__force);
				}
					
			}
			if (_angle>60&&_angle<300)
			{
				rigidbody2D.AddTorque(-2500);
			}
			if (_angle<60||_angle>300)
			{
				rigidbody2D.angularVelocity = rigidbody2D.angularVelocity/3;
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{	
		// The torque continues up to the full maxSpeed, while the coroutine push stops at
		// maxSpeed/2.
		if (_isMove &&_player !=null){
			if ( Mathf.Abs(rigidbody2D.velocity.x) < maxSpeed && Vector2.Distance(transform.position, _player.transform.position)>30 ){
				if (_wheelfront){
					_wheelfront.rigidbody2D.AddTorque(h * moveForce * 1);
				}
				if (_wheelback){
					_wheelback.rigidbody2D.AddTorque(h * moveForce * 1);
				}
				
			}
		}
	}
	private void Flip()
	{
		// Switch the way the car is labelled as facing.
		print(" Flip ");
		facingRight = !facingRight;
		
		// Multiply the body's x local scale by -1.
		Vector3 theScale = _body.transform.localScale;
		theScale.x *= -1;
		_body.transform.localScale = theScale;
	}
	public void TakeDamage()
	{
		// From 500 at 2 per hit, it takes 238 hits to fall below 25, 242 hits to fall below 17,
		// and 250 hits to reach 0.
		_health = _health - 2;
		print(" col.collider.collider2D = " + _health);
		if ( _health <= 0){
			if (IGUINavigationBar.Instance.EnemyList.ContainsKey(transform)){
				Transform  element =  IGUINavigationBar.Instance.EnemyList[transform];
				Destroy(element.gameObject);
				IGUINavigationBar.Instance.EnemyList.Remove(transform);;
			}
			GameObject fx = (GameObject)Instantiate(Resources.Load("FX Explosion Fireball 3 Large"));
			fx.transform.position = transform.position;
			transform.DetachChildren();
			foreach(Transform c in _body.transform){
				print( " car name = " + c.name);
			}
			System.Random r = new System.Random();
			foreach(Transform c in _body.transform){
				c.gameObject.AddComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(r.Next(-100,100)/100f,r.Next(0,100)/100f)*3000,c.position);
			}
			
			
			_body.collider2D.enabled = false;
			
			Destroy(gameObject);
		}else if ( _health < 17 ){
			if (_hpstate != IGHealthState.injured){
				_hpstate = IGHealthState.injured;
				SpriteRenderer sr = _body.GetComponent<SpriteRenderer>();
				sr.sprite = _sprite_injured;
			}
			
		}else if ( _health < 25 ){
			if (_hpstate != IGHealthState.subhealth){
				_hpstate = IGHealthState.subhealth;
				SpriteRenderer sr = _body.GetComponent<SpriteRenderer>();
				sr.sprite = _sprite_subhealth;
			}
		}
	}
    void OnCollisionEnter2D(Collision2D col)
    {
    	if (col.collider.name == "Player"){
    		_isMove = false;
    		
    		_health = _health - 1;
    		print(" col.collider.collider2D = " + _health);
    		
    		if ( _health < 25 ){
				if (_hpstate != IGHealthState.subhealth){
					_hpstate = IGHealthState.subhealth;
					SpriteRenderer sr = _body.GetComponent<SpriteRenderer>();
					sr.sprite = _sprite_subhealth;
				}
				
			}
			if ( _health < 17 ){
				
				if (_hpstate != IGHealthState.injured){
					_hpstate = IGHealthState.injured;
					SpriteRenderer sr = _body.GetComponent<SpriteRenderer>();
					sr.sprite = _sprite_injured;
				}
				
			}
		}else{
			_isMove = true;
			// The sign follows -h: h = -1 gives (50000, 50000) and h = 1 gives (-50000, -50000).
			if (_player!=null && Vector2.Distance(transform.position, _player.transform.position)>20){
				rigidbody2D.AddForce(new Vector2(0.5f,0.5f) * moveForce * -h * 10);
			}
			
		}
    }
}
