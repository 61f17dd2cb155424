/*
 * Turns a car body to follow the horizontal input axis and moves its two wheels to match.
 * FixedUpdate reads the axis on each physics step and calls Flip only when the input's sign
 * disagrees with facingRight. Flip mirrors the body's x scale and then reruns SetWheel, so the
 * wheel positions always follow the current facing.
 */
using UnityEngine;

public class CarBoss2 : MonoBehaviour {
	
	[HideInInspector]
	public bool facingRight;
	public GameObject _wheelfront;
	public GameObject _wheelback;
	public bool _isFilp;
	
	private GameObject front;
	private GameObject back;
	
	public GameObject body;
	
	// Use this for initialization
	void Start () {
		SetWheel();
	}
	
	/// <summary>
	/// Each wheel's local position and its HingeJoint2D connectedAnchor get the same point, so the
	/// joint and the transform agree. With facingRight true the front wheel goes to x = 9 and the
	/// back to x = -5; with false the signs swap.
	/// </summary>
	private void SetWheel()
	{
		front = _wheelfront;
		back = _wheelback;
		if (facingRight){
			front.transform.localPosition = new Vector3(9f,-3.7f,0);
			HingeJoint2D frontJoint = front.GetComponent<HingeJoint2D>();
			frontJoint.connectedAnchor = new Vector2(9f,-3.7f);
			
			back.transform.parent = transform;
			back.transform.localPosition = new Vector3(-5f,-5.2f,0);
			HingeJoint2D backJoint = back.GetComponent<HingeJoint2D>();
			backJoint.connectedAnchor = new Vector2(-5f,-5.2f);
		}else{
			front.transform.parent = transform;
			front.transform.localPosition = new Vector3(-9f,-3.7f,0);
			HingeJoint2D frontJoint = front.GetComponent<HingeJoint2D>();
			frontJoint.connectedAnchor = new Vector2(-9f,-3.7f);
			
			back.transform.parent = transform;
			back.transform.localPosition = new Vector3(5f,-5.2f,0);
			HingeJoint2D backJoint = back.GetComponent<HingeJoint2D>();
			backJoint.connectedAnchor = new Vector2(5f,-5.2f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate()
	{
		float h = Input.GetAxis("Horizontal");
		// An axis value of exactly 0, meaning no input, matches neither branch, so the current
		// facing is kept.
		if (h > 0 && !facingRight){
			Flip();
		}else if (h < 0 && facingRight){
			Flip();
		}
	}
	
	private void Flip()
	{
		print(" Flip ");
		facingRight = !facingRight;
		
		Vector3 theScale = body.transform.localScale;
		theScale.x *= -1;
		body.transform.localScale = theScale;
		
		SetWheel();
	}
}
