/*
 * Removes children of this object that the player has left behind, polling every tenth of a second
 * from a coroutine started in Start. A child is destroyed only when it is more than 80 units from
 * the player and lies left of the player on x. Nothing is removed while player is unset.
 */
using UnityEngine;
using System.Collections;

public class IGShapeObjects : MonoBehaviour {
    public Transform player;
	// Use this for initialization
	void Start () {
        StartCoroutine(RemovePassedObjects());
	}

    IEnumerator RemovePassedObjects()
    {
        while (true)
        {
                foreach (Transform tf in transform)
                {
                    if (player)
                    {
                        if (Vector2.Distance(tf.position, player.position) > 80)
                        {
                            // Both tests must hold, so a far object still ahead of the player is
                            // kept.
                            if (player.transform.position.x > tf.position.x)
                            {
                                //delete it
                                Destroy(tf.gameObject);
                            }
                        }
                    }
                }
            yield return new WaitForSeconds(.1f);
        }

    }

	
	// Update is called once per frame
	void Update () {
	
	}
}
