/*
 * Flies a missile along iTween paths and explodes when it gets close to the player or touches any
 * trigger. Each time a path ends, onBombComplete takes the player's current position as the
 * target. It flies a straight leg at speed 120 while the missile is more than 10 units away;
 * otherwise it spawns Explosion, which is removed after 3 s, and destroys the missile. The args
 * table and the _pos array are reused for every leg.
 */
using UnityEngine;
using System.Collections;

public class IGENEMY_CAR_FOE9_MISSILE : MonoBehaviour {

	public GameObject Explosion;
	public Transform target = null;
	private Hashtable args = new Hashtable();
	private bool facingRight = true;
	private bool _isFixedUpdate = false;
	private System.Random _r = new System.Random();
	private Vector3[] _pos = new Vector3[2];
	// Use this for initialization
	void Start () {
	
		target = IGState.getPlayer().transform;
	}
	private void onBombComplete()
	{
		// If no player exists, the missile stays at the end of its last path and does not explode.
		if (IGState.getPlayer() == null){
			return;
		}
		target = IGState.getPlayer().transform;
		if (Vector2.Distance(transform.position, target.position)>10){
			flyToTarget();
		}else {
			GameObject go1 = (GameObject)Instantiate(Explosion);
			go1.transform.position = transform.position;
			Destroy(go1,3f);
			Destroy(gameObject);
		}
	}
	private void flyToTarget()
	{
		// Hashtable.Add throws when a key already exists, so the shared table must be emptied
		// before each new leg.
		args.Clear();
		_pos[0] = transform.position;
		_pos[1] = target.position;
		args.Add("path", _pos);
		args.Add("easeType", iTween.EaseType.linear);
		args.Add("speed", 120f);
		args.Add("orienttopath", true);
		args.Add("oncomplete", "onBombComplete");
		iTween.MoveTo(gameObject, args);
	}
	/// <summary>
	/// The missile explodes whatever the trigger belongs to, and this path does not deal damage.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		print(col.collider2D.name);
		GameObject go1 = (GameObject)Instantiate(Explosion);
		go1.transform.position = transform.position;
		Destroy(go1,3f);
		print(" ---- onBombComplete ");
		Destroy(gameObject);
		
	}
	void _OnCollisionEnter2D(Collision2D col)
	{
		if (col.collider.collider2D.name == "_Player")
		{
			IGPlayerHealth.Instance.TakeDamage(-100);
		}
		GameObject go1 = (GameObject)Instantiate(Explosion);
		go1.transform.position = transform.position;
		Destroy(go1,3f);
		print(" ---- onBombComplete ");
		Destroy(gameObject);
		
	}
	private void Flip()
	{
		facingRight = !facingRight;
		
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}
	// Update is called once per frame
	void Update () {
	}
	void FixedUpdate()
	{
		if ((target!=null) && _isFixedUpdate && Vector2.Distance(transform.position, target.position)<10){
			GameObject go1 = (GameObject)Instantiate(Explosion);
			go1.transform.position = transform.position;
			Destroy(go1,3f);
			print(" ---- onBombComplete ");
			Destroy(gameObject);
			
		}
	}
	
	private void bomb(Vector3 start, Vector3 end)
	{
		System.Random r = new System.Random();
		
		int yoffset = r.Next(-10,10);
		
		float x = (start.x + end.x)/2;
		float y = end.y + yoffset;
		
		Vector3[] path = {start,
					      new Vector3(x,y,0),
					      end};
		
		Hashtable options = new Hashtable();

		options.Add("path", path);
		options.Add("easeType", iTween.EaseType.easeInSine);
		options.Add("speed", 10f);

		iTween.MoveTo(gameObject, options);
	}
}
