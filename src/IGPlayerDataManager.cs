/*
 * Wraps PlayerPrefs behind one instance made when the class loads; each read and write goes
 * straight to PlayerPrefs with no cache, so a key never set reads as 0.
 */
using UnityEngine;

/// <summary>
/// 玩家数据: the saved values, kept in PlayerPrefs.
/// </summary>
public class IGPlayerDataManager
{
    private static IGPlayerDataManager _instance = new IGPlayerDataManager();
    public static IGPlayerDataManager Instance
    {
        get { return _instance; }
    }

    public int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }

    public void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }
}
