using UnityEngine;

/// <summary>
/// Starts the next level when the button is clicked.
/// </summary>
public class btnNextLevel : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        
    }
    void OnClick()
    {
        IGState.LaunchNextLevel();
    }
    
   
}
