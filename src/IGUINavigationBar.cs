/*
 * Drives a progress bar. Start finds the player and the bar objects and runs sync. While the
 * player exists, sync scales the value bar by the player's share of _sencelength and moves the
 * marker and each registered enemy avatar to that share of 62 local units. AddAvatar registers
 * enemy/avatar pairs, and sync drops pairs whose objects were destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 公布导航栏
/// </summary>
public class IGUINavigationBar : MonoBehaviour
{

    static IGUINavigationBar myInstance = null; // singleton instance..
    private GameObject _player;
    private GameObject _bar;
    private GameObject _value;

    private Dictionary<Transform, Transform> _enemylist = new Dictionary<Transform, Transform>();

    public float _sencelength = 3000.0f;

    public static IGUINavigationBar Instance
    {
        get
        {
            // The instance is cached once found; while no bar exists it stays null and the search
            // repeats.
            if (myInstance == null)  // 单列模式
            {
                myInstance = FindObjectOfType(typeof(IGUINavigationBar)) as IGUINavigationBar;
            }
            return myInstance;
        }
    }

    // Use this for initialization
    void Start()
    {
        _player = IGState.getPlayer();
        _bar = GameObject.Find("navigationBar_bar");
        _value = GameObject.Find("navigationBar_value");
        StartCoroutine(sync());
    }

    /// <summary>
    /// 添加竞争对象 _avatar
    /// </summary>
    /// <param name="_avatar">Avatar.</param>
    public void AddAvatar(GameObject _avatar, Transform _enemy)
    {
        // Dictionary.Add throws if the same enemy is registered twice; parenting makes the
        // avatar's localPosition relative to the bar.
        _enemylist.Add(_enemy, _avatar.transform);
        _avatar.transform.parent = transform;
        _avatar.SetActive(true); // 启动.
    }

    public Dictionary<Transform, Transform> EnemyList
    {
        get
        {
            return _enemylist;
        }
    }

    public IEnumerator InstanceIco(string icon_name)
    {
        print("----------------------a"+icon_name +"ff");
        switch (icon_name)
        {
            case "00":
                yield return 0;
                break;
        }
    }

    private IEnumerator sync()
    {
        while (_player)
        {
            // A player at x = 1500 with length 3000 gives 0.5, scaling the value bar to half and
            // placing the marker at 31; nothing clamps values past 0..1.
            float _p = _player.transform.position.x / _sencelength;
            _value.transform.localScale = new Vector3(_p,1,1);
            _bar.transform.localPosition = new Vector3(_p * 62,0,0);
            yield return new  WaitForSeconds(0.1f);
            // Destroyed pairs are collected and removed after the loop, since changing a
            // Dictionary during enumeration throws.
            List<Transform> _removed = new List<Transform>();
            foreach (KeyValuePair<Transform ,Transform> kp in _enemylist)
            {
                if(kp.Key == null || kp.Value == null)
                {
                    _removed.Add(kp.Key);
                }
                else
                {
                    kp.Value.transform.localPosition = new Vector3(kp.Key.position.x / _sencelength * 62, 0, 0);
                }
            }
            foreach (Transform _key in _removed)
            {
                _enemylist.Remove(_key);
            }
            // Two 0.1 s waits per pass mean the player and enemies each update every 0.2 s, offset
            // from each other by 0.1 s.
            yield return new WaitForSeconds(0.1f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
