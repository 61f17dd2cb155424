/*
 * Breaks a shape apart when something hits it hard enough during play, and drops it from the
 * tracked goods when it touches the named hill collider. Start picks a per-object speed threshold
 * from the object's name. OnCollisionEnter2D compares each hit's relative speed against that
 * threshold, then starts the manager's exploder coroutine and spawns the first explosion prefab if
 * one is set.
 */
using UnityEngine;

public class IGShapeCollision : MonoBehaviour {
	public GameObject[] explosions;
    public float magnitude =10;
	// Use this for initialization
	void Start () {
        // Names not matched here keep the inspector value, 10 by default, so only these shapes
        // need faster impacts to break.
        if (this.name == "_shape_110")
        {
            magnitude = 70;
        }

		if (this.name == "_shape_222")
		{
			magnitude = 50;
		}

        if (this.name == "_shape_226")
        {
            magnitude = 50;
        }

        if (this.name == "_shape_bottle")
        {
            magnitude = 30;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}

    void OnCollisionEnter2D(Collision2D col)
    {
        // Goods removal and Charge run whatever the play status is, because they come before the
        // status check below.
        if (col.collider.name == "EasyHill2DDeko")
        {
            

            if (IGState.GoodsList.ContainsKey(gameObject.GetInstanceID()))
            {
                IGState.GoodsList.Remove(gameObject.GetInstanceID());
            }

            IGState.Charge();
        }
        if (IGState.Status != PlayingStatus.playing)
            return;
        // The test is strictly greater, so a hit at exactly the threshold, such as 10 against 10,
        // does not explode.
        if (col.relativeVelocity.magnitude > magnitude)
        {
            print(" col.relativeVelocity.magnitude = " + col.relativeVelocity.magnitude + " name = " + this.name);
            StartCoroutine(IGManager.Instance._Exploder(this.gameObject));
            if (explosions.Length > 0)
            {
                Instantiate(explosions[0], transform.position, Quaternion.identity);
            }
        }
    }
	
}
