using UnityEngine;

/// <summary>
/// Does the same as btnReplay; the _cam field is not used.
/// </summary>
public class btnTestPlay : MonoBehaviour {
    public GameObject _cam;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
	}
    void OnClick()
    {
        IGState.Replay();
    }
	
}
