using UnityEngine;

/// <summary>
/// 玩家生命: the truck is destroyed and the game ends when its health runs out.
/// </summary>
public class IGPlayerHealth : MonoBehaviour
{
    private static IGPlayerHealth _igInstance;
    public static IGPlayerHealth Instance
    {
        get
        {
            if (_igInstance == null)
            {
                _igInstance = FindObjectOfType(typeof(IGPlayerHealth)) as IGPlayerHealth;
            }
            return _igInstance;
        }
    }

    public int health = 100;

    public void TakeDamage(int amount)
    {
        health += amount;
        if (health <= 0)
        {
            IGPlayerEquipageManager.Instance.DestoryPlayer();
            IGManager.Instance.Gameover();
        }
    }
}
