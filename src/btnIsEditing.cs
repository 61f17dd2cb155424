using UnityEngine;

/// <summary>
/// Holds a target object, but the activate handler does nothing.
/// </summary>
public class btnIsEditing : MonoBehaviour {

	public GameObject _object;

	// Use this for initialization
	void Start () {

	}

	void OnActivate(bool isActive)
	{
		
	}
}
