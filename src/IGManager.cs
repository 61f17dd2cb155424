using UnityEngine;
using System.Collections;

/// <summary>
/// 游戏管理: starts and ends the run and changes scenes, found lazily as a scene singleton.
/// </summary>
public class IGManager : MonoBehaviour
{
    private static IGManager _igInstance;
    public static IGManager Instance
    {
        get
        {
            if (_igInstance == null)
            {
                _igInstance = FindObjectOfType(typeof(IGManager)) as IGManager;
            }
            return _igInstance;
        }
    }

    public void Play()
    {
        StartCoroutine(IGState.setGamePlaying());
    }

    /// <summary>
    /// 游戏结束: runs once a run, then the game-over panel fills its labels.
    /// </summary>
    public void Gameover()
    {
        if (IGState.IsGameOver)
        {
            return;
        }
        IGState.IsGameOver = true;
        IGState.setGameEnd();
        IGGameOverManager._GOM.SendMessage("onComplete");
    }

    public void NextLevel()
    {
        IGState.setLevelNext();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Replay()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenu()
    {
        Application.LoadLevel(0);
    }

    public void _AudioPlay(string name)
    {
        AudioClip clip = Resources.Load<AudioClip>(name);
        if (clip)
        {
            AudioSource.PlayClipAtPoint(clip, transform.position);
        }
    }

    /// <summary>
    /// 货物破碎: the good leaves the load and shatters.
    /// </summary>
    public IEnumerator _Exploder(GameObject _good)
    {
        IGState.UnLoadGoods(_good);
        SpriteSlicer2D.ShatterSprite(_good, 3000);
        yield break;
    }

    public string LoadTextAsset(string name)
    {
        TextAsset _text = Resources.Load<TextAsset>(name);
        return _text.text;
    }
}
