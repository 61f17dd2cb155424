/*
 * Drives an enemy car that chases the player, adds its avatar to the navigation bar, and swaps
 * sprites or breaks apart as its health drops. A coroutine runs every 0.1 s: it picks the drive
 * sign h from the player's side, flips the body, tests for ground, pushes the car and corrects
 * tilt. Update applies wheel torque scaled by h every frame. TakeDamage and OnCollisionEnter2D
 * both lower _health and share _hpstate, so each damage sprite is assigned only when the state
 * changes.
 */
using UnityEngine;
using System.Collections;

public class IGENEMY_CAR_FOE1 : MonoBehaviour {

	public bool facingRight = true;			// For determining which way the car is currently facing.
	
	public GameObject _body;
	public GameObject _wheelback;
	public GameObject _wheelfront;
	public Sprite _sprite_subhealth;
	public Sprite _sprite_injured;
	
	//****************************************************
	public float moveForce = 75;			// Amount of force added to move the car left and right.
	public float maxSpeed = 30f;				// The fastest the car can travel in the x axis.
	public float _health = 50;
	public float damage = 20;
	
	private Transform groundCheck;			// A position marking where to check if the car is grounded.
	private bool grounded = false;			// Whether or not the car is grounded.
	
	public GameObject _avatar;
	private GameObject _player;
	
	/// <summary>
	/// Drive sign: -1 when the player is to the right and 1 when to the left. The wheel torque uses
	/// h as is, while the body push in catchPlayer uses -h.
	/// </summary>
	public float h = 1;
	
	private IGHealthState _hpstate;
	
	/// <summary>
	/// Cleared by contact with the collider named Player and set again by any other collision; it
	/// gates both the coroutine push and the wheel torque.
	/// </summary>
	private bool _isMove = true;
	void Awake()
	{
	    // Setting up references.
	    groundCheck = transform.Find("groundCheck");
	}
	// Use this for initialization
	void Start () {
		
		_player = IGState.getPlayer();
		
		if (_avatar){
			IGUINavigationBar.Instance.AddAvatar(_avatar, transform);
		}
		StartCoroutine(catchPlayer());
		
	}
	private IEnumerator catchPlayer()
	{ 
		float _angle = 0;
		Vector3 _axis = new Vector3();
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			// ToAngleAxis returns an angle in degrees between 0 and 360, so the tilt checks below
			// treat values near 0 or near 360 as upright.
			transform.rotation.ToAngleAxis(out _angle, out _axis);
			if (_player==null){
				continue;
			}
			// Within 20 units the direction and facing are left as they are, so the car does not
			// flip back and forth while it overlaps the player.
			if (Vector2.Distance(transform.position, _player.transform.position)>20){
				if (transform.position.x<_player.transform.position.x){
					h = -1;
				}else{
					h = 1;
				}
				// After this check, facingRight is true when the player is to the right (h = -1)
				// and false when the player is to the left.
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
				// The push only applies below half of maxSpeed, which is 15 with the default of
				// 30, while Update's wheel torque continues up to 30. For h = -1 the force is
				// (0.5, -0.5) * 75 * 1 * 10 = (375, -375), to the right and down.
				if (Mathf.Abs(rigidbody2D.velocity.x) < maxSpeed/2 && Vector2.Distance(transform.position, _player.transform.position)>20 ){
					rigidbody2D.AddForce(new Vector2(0.5f,-0.5f) * moveForce * -h * 10);
				}
					
			}
			// An angle between 60 and 300 degrees counts as tipped over, and a fixed -2500 torque
			// rolls the car back. Otherwise the spin is cut to a third on each tick to damp
			// wobble. An angle of exactly 60 or exactly 300 matches neither check.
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
		if (_isMove){
			if ( Mathf.Abs(rigidbody2D.velocity.x) < maxSpeed ){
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
		// Each hit takes 2. From the default of 50 that is 13 hits to fall below 25 (24), 17 hits
		// to fall below 17 (16), and 25 hits to reach 0.
		_health = _health - 2;
		print(" col.collider.collider2D = " + _health);
		if ( _health <= 0){
			// Removes and destroys the navigation bar entry that Start added, which is keyed by
			// this transform.
			if (IGUINavigationBar.Instance.EnemyList.ContainsKey(transform)){
				Transform  element =  IGUINavigationBar.Instance.EnemyList[transform];
				Destroy(element.gameObject);
				IGUINavigationBar.Instance.EnemyList.Remove(transform);;
			}
			GameObject fx = (GameObject)Instantiate(Resources.Load("FX Explosion Fireball 3 Large"));
			fx.transform.position = transform.position;
			// DetachChildren unparents the direct children, so they outlive Destroy(gameObject).
			// Each child of _body then gets a Rigidbody2D and a random push of up to about 3000 to
			// the left or right and from 0 to about 3000 upward.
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
    	print(" col.collider.collider2D = " + col.collider.collider2D.name +" -- "+col.collider.constantForce);
    	if (col.collider.name == "Player"){
    		_isMove = false;
    		
    		_health = _health - 1;
    		print(" col.collider.collider2D = " + _health);
    		
    		// Both threshold checks run in sequence. A value below 17 therefore sets the subhealth
    		// sprite first and then the injured one in the same call. This path never destroys the
    		// car, even when health reaches zero.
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
			// Any other contact resumes driving. If the player is more than 20 units away, the car
			// also gets a push of (0.5, 0.5) scaled by -h, for example (375, 375) when h = -1.
			_isMove = true;
			if (Vector2.Distance(transform.position, _player.transform.position)>20){
				rigidbody2D.AddForce(new Vector2(0.5f,0.5f) * moveForce * -h * 10);
			}
			
		}
    }
}
