using UnityEngine;

/// <summary>
/// An empty placeholder component.
/// </summary>
public class btnSimulationPlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
	}
	
}
