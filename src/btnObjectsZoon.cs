/*
 * Copies the bool passed to OnActivate into the shared IGState.IsZoonOut flag.
 */
using UnityEngine;

public class btnObjectsZoon : MonoBehaviour {	
	void OnActivate(bool isActive)
	{
		IGState.IsZoonOut = isActive;
	}
}
