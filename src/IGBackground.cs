/*
 * Recycles the child tiles of this object so the background keeps going ahead of the player. Once
 * per second, any tile more than 120 units behind the player is moved forward.
 */
using UnityEngine;
using System.Collections;

public class IGBackground : MonoBehaviour {

    private GameObject _player;
    
	// Use this for initialization
	void Start () {
		
		_player = GameObject.Find("_Player");
		StartCoroutine (RecycleTiles());
	}
	private IEnumerator RecycleTiles()
	{
		while (true)
		{
			foreach (Transform tf in transform)
			{
				if (_player.transform.position.x > tf.position.x)
				{
					if (Mathf.Abs(_player.transform.position.x - tf.position.x)>120)
					{
						// Moving a tile 240 units, twice the 120 trigger distance, puts it ahead
						// of the player; the local y and z are reset to 0.
						tf.localPosition = new Vector3(tf.localPosition.x + 240, 0, 0);
					}
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
