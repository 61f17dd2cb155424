/*
 * Clones the assigned particle system at the world point under a left click or a newly begun first
 * touch, quits on Escape release, and draws a fixed instruction label.
 */
using UnityEngine;

public class Destruction : MonoBehaviour
{
    private bool destroyToggle = false;
    public ParticleSystem par;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //PC

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 position = camera.ScreenToWorldPoint(Input.mousePosition);
            Instantiate(par, position, Quaternion.identity);
        }

        //MOBILE
        if (Input.touchCount > 0)
        {
            // Only the first touch, in the frame it begins, spawns one effect.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Vector3 v3 = camera.ScreenToWorldPoint(Input.touches[0].position);
                ParticleSystem c = (ParticleSystem)Instantiate(par, v3, Quaternion.identity);
                // The touch clone is activated, so an inactive template still shows.
                c.gameObject.SetActive(true);
            }
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    void OnGUI()
    {
        GUI.Label(new Rect(25, 25, 400, 200), "Click or Touch on the terrain to destroy it.");
    }
}
