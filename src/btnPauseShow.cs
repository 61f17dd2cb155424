using UnityEngine;

/// <summary>
/// Its click logs a message and clears isClick; the panel fields are not used here.
/// </summary>
public class btnPauseShow : MonoBehaviour {
    public GameObject gamePausePanel ;
    public Transform _transfromPanel_from;
    public Transform _transfromPanel_to;	
    // Use this for initialization

    public bool isClick;
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
		print("onclick....");
		isClick = false;
    }
}
