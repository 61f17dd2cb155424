using UnityEngine;

/// <summary>
/// An empty placeholder component with no behaviour of its own.
/// </summary>
public class _Upgrades_Panel : MonoBehaviour
{	
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
