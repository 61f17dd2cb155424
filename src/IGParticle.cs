/*
 * At start, moves this particle renderer and each direct child's onto the Foreground sorting
 * layer, logging the layer id before and after. On Jump it stops the system and fast-forwards it
 * by 10 seconds.
 */
using UnityEngine;

public class IGParticle : MonoBehaviour
{

    // Use this for initialization
    void Start2()
    {

    }

    // Use this for initialization
    void Start()
    {
        print("000 particleSystem.renderer.sortingLayerID = " + particleSystem.renderer.sortingLayerID);
        particleSystem.renderer.sortingLayerName = "Foreground";  // 在系统中，sortingLayerID必须先注册....
        print("111 particleSystem.renderer.sortingLayerID = " + particleSystem.renderer.sortingLayerID);

        foreach (Transform _item in transform)
        {
            // Each direct child is expected to carry a particle system.
            _item.particleSystem.renderer.sortingLayerName = "Foreground";
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Jump"))
        {
            print("---------");
            particleSystem.Stop();
            particleSystem.Simulate(10);
        }
    }
}
