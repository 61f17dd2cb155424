/*
 * At start, puts this particle renderer and each direct child's on the UI sorting layer.
 */
using UnityEngine;

public class IGParticleSortLayer : MonoBehaviour
{
    public GameObject[] explosions;
	public float magnitude = 10f;

    // Use this for initialization
    void Start()
    {
        particleSystem.renderer.sortingLayerName = "UI";
        foreach (Transform _item in transform)
        {
            _item.particleSystem.renderer.sortingLayerName = "UI";
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

	void OnCollisionEnter2D__ (Collision2D col)
	{
    	if (col.gameObject.name != "Player") 
		{
    		return;
    	}
    	// Speed must exceed magnitude strictly: at magnitude 10, a hit at exactly 10 spawns
    	// nothing.
    	if ( col.relativeVelocity.magnitude  > magnitude ) 
		{
    		Instantiate(explosions[0], transform.position, Quaternion.identity);
    	}
    }
}
