using UnityEngine;

public class CAR_FOE4 : MonoBehaviour {
	
	public GameObject _body;
	public Sprite[] _bodysp;
	public Sprite[] _windowsp;
	
	private SpriteRenderer sr;
	
	// Use this for initialization
	void Start () {
		sr = _body.GetComponent<SpriteRenderer>();
		// Uses the third body sprite, so the array needs at least three entries.
		sr.sprite = _bodysp[2];
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
