using UnityEngine;

public class UITest : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only logs a message. It has no other effect.
    /// </summary>
    public void onClick()
    {
        print(" onClick .... ");
    }
}
