using UnityEngine;

/// <summary>
/// Its click only logs a message; the panel and transform fields are not used here.
/// </summary>
public class btnPauseHide : MonoBehaviour {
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
		print("btnPauseHide onclick....");
    }

}
