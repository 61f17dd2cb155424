using UnityEngine;

/// <summary>
/// An empty placeholder component.
/// </summary>
public class _tttest : MonoBehaviour {
	
		// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
