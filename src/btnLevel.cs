using UnityEngine;

/// <summary>
/// The click handler is empty, so it has no effect.
/// </summary>
public class btnLevel : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
		
	}
	
	void OnClick(){
		
	}
	
}
