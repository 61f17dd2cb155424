using UnityEngine;

/// <summary>
/// Restarts the level through IGState.Replay.
/// </summary>
public class btnReplay : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick()
	{
        IGState.Replay();
	}
}
