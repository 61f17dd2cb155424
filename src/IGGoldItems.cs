using UnityEngine;

public class IGGoldItems : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // 动态初始化动画...
        foreach (Transform _item in transform)
        {
            Animator _anim = _item.GetComponent<Animator>();
            if (_anim)
            {
                // A random start point per child keeps the items from animating in lockstep.
                _anim.ForceStateNormalizedTime(Random.Range(0f, 1f));
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
