/*
 * Holds the game's shared state in static fields and exposes it to other scripts. Awake records
 * the one live instance in st, looks up the layer ids and makes sure the saved level index is at
 * least 1. Counters such as rubies, golden, total price, level index and per-level play time are
 * stored in IGPlayerDataManager under string keys. Goods are registered by instance id through
 * LoadGoods and UnLoadGoods, and each change reruns Charge, which totals their fixed prices and
 * pushes the result to the billboards and the score panel. The setGamePlaying coroutine must
 * finish before setGameEnd, because it sets the start time that setGameEnd measures from.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 游戏总脚本
/// </summary>
public class IGState : MonoBehaviour
{

    #region 游戏变量


    /// <summary>
    /// Filled in Awake: _layerFlash and _layerNormal are layer indices, while _layerFlashMask is
    /// the bit-mask form of the "flash" layer for APIs that take a layer mask.
    /// </summary>
    private static int _layerFlash, _layerFlashMask, _layerNormal;

    /// <summary>
    /// Exposed by LevelDataList, which hands out this same dictionary, so every caller reads and
    /// edits one shared collection.
    /// </summary>
    private static Dictionary<int, IGLevelMode> _levelDataList = new Dictionary<int, IGLevelMode>();

    private static Queue<string> _spitList = new Queue<string>();

    private static bool _isZoonOut;             //藏匿状态
    private static bool _isSuccess;             //游戏成功状态
    private static bool _isFailed;              //游戏失败状态
    private static bool _isGameOver;                   //游戏结束状态

    private static int _levelsPageIndex;                  //关卡选择 分页序号
    private static int _gameLevelsIndex;                  //目标游戏关卡

    private static float _stepMoveDistince;                  //玩家 点击 移动 的格子数

    /// <summary>
    /// Starts at 1000, but Start calls Reset, which sets it to 0 when the scene loads.
    /// </summary>
    public static int _gameScore = 1000;                 //分数
    public static float _gridWidth = 64;                   //格子大小
    public static float _screenHeigh = 768;                  //屏幕高度

    /// <summary>
    /// Per-instance field, read and written through the Score property.
    /// </summary>
    IGScores _score;                    //当前玩家的分数

    private static bool _isEditing;             //是否属于编辑状态
    private static int _starNumber;               //关卡过关后获得的星星数
    public GameObject _Prefab;         //预制体

    private static GameObject _clickenSprite;           //NGUI精灵
    private static PlayingStatus _status;              //游戏进针状态


    /// <summary>
    /// FlashingOffset flips the sign every 0.1 s, so Flashing alternates between +0.006 and -0.006.
    /// </summary>
    private static float _flashing = 0.006f;
    private static float _rayDistince = 0.1f;                  //射线检测距离
    private static float _minDistince = 0;
    /// <summary>
    /// Set in Awake. If several instances wake, the last one to run Awake is kept.
    /// </summary>
    public static IGState st;

    private static int _mapsIndex = 1, _levelIndex = 1;
    private static IGLevelMode _levelData;     // 地图数据

    private int golden;
    private int rubies;

    #endregion

    #region 游戏物体


    /// 老场景！
    public GameObject _SHAPE;  //场景地图(暗箱)
    public GameObject _PLAYER;      //玩家
    /// <summary>
    /// Cache used by getPlayer.
    /// </summary>
    private static GameObject _player;
    /// <summary>
    /// Keyed by GetInstanceID, so the same object is stored at most once. Destroyed objects left in
    /// the map compare equal to null and are skipped by getCharge.
    /// </summary>
    private static Dictionary<int, GameObject> _goodslist = new Dictionary<int, GameObject>();
    public static Dictionary<int, GameObject> GoodsList
    {
        get { return _goodslist; }
    }

    #endregion


    /// <summary>
    /// 物体简易追踪闪光
    /// </summary>
    private IEnumerator FlashingOffset()
    {
        // Runs until the coroutine is stopped or its owner is disabled or destroyed.
        while (true)
        {
            _flashing = -_flashing;
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// 文件初始化
    /// </summary>
    void Awake()
    {
        st = this;
        _isGameOver = false;               //不应该设置游戏完成状态
        _isEditing = false;                 //编辑状态设置
        Status = PlayingStatus.normal;       //游戏预占位状态
        // If the "flash" layer does not exist, NameToLayer returns -1. C# masks the shift count to
        // 5 bits, so 1 << -1 gives int.MinValue.
        _layerFlashMask = 1 << LayerMask.NameToLayer("flash");
        _layerFlash = LayerMask.NameToLayer("flash");
        _layerNormal = LayerMask.NameToLayer("normal");
        // Runs before any level-keyed read, so keys such as the play-time key never use level 0.
        initLevelIndex();
    }

    /// <summary>
    /// 载入场景物体
    /// </summary>
    void Start()
    {
        // Clears the game-over flag, star count and score at scene start. Status and the editing
        // flag are set in Awake, not here.
        Reset();  //暗箱尺寸重置
        _SHAPE = GameObject.Find("SHAPE");

        _PLAYER = GameObject.FindWithTag("Player"); //玩家
    }
    /// <summary>
    /// 不用
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// 摇晃，场景初始化。
    /// </summary>
    public static IEnumerator setGamePlaying()
    {
        Camera _cam = Camera.main;
        GameObject _player = getPlayer();
        // Grows the view by 0.1 per frame until it reaches 36. For example, from 30 this takes 60
        // frames; if the size is already 36 or more, the step is skipped.
        while (_cam.orthographicSize < 36)
        {
            _cam.orthographicSize += 0.1f;
            yield return 1;
        }
        // Always lasts 60 frames, and x moves +1 per frame only while it is below 64. Starting at
        // 10, x reaches 64 after 54 frames and holds there. Starting at 0, it ends at 60.
        for (int i = 0; i < 60; i++)
        {
            float posx = _cam.transform.position.x;
            if (_cam.transform.position.x < 64.0f)
            {
                posx += 1.0f;
            }
            _cam.transform.position = new Vector3(posx, _cam.transform.position.y, _cam.transform.position.z);
            yield return 1;
        }
        // Refreshes the billboards and the ruby count before the total is read.
        IGState.Charge();
        float _totle = getCharge();
        // Both price keys are written only on the first entry into playing. If the status is
        // already playing, the stored prices are kept.
        if (Status != PlayingStatus.playing)
        {
            setTotalPrice((int)_totle);
            setTotalPriceFinally((int)_totle);
            Status = PlayingStatus.playing;
        }
        // Start time for setGameEnd. Until this line runs, _start holds default(DateTime), and the
        // elapsed time would span centuries.
        _start = DateTime.Now;


    }

    #region 各种记数

    private static DateTime _start;
    /// <summary>
    /// 绊完记录本关绊用时间。
    /// </summary>
    public static void setGameEnd()
    {
        Status = PlayingStatus.gameOver;
        double usingTotalSeconds = (DateTime.Now - _start).TotalSeconds;
        // One key per level; for example, level 3 gives "_usingTotalSeconds_3". getUsingTotaltime
        // rebuilds the key from the current level index, so calling setLevelNext in between makes
        // it read the next level's value.
        string key = String.Format("_usingTotalSeconds_{0}", getLevelIndex());
        IGPlayerDataManager.Instance.SetFloat(key, (float)usingTotalSeconds);
    }

    public static float getUsingTotaltime()
    {
        string key = String.Format("_usingTotalSeconds_{0}", getLevelIndex());
        return IGPlayerDataManager.Instance.GetFloat(key);
    }

    public static GameObject getPlayer()
    {
        // Unity's bool conversion treats a destroyed object as false, so a destroyed player is
        // looked up again by tag.
        if (_player)
        {
            return _player;
        }
        _player = GameObject.FindWithTag("Player");
        return _player;
    }

    /// <summary>
    /// 钻 记录
    /// </summary>
    public static void gainRubies()
    {
        // Reads, adds one and stores. setRubies already sends "setRubies" to the panel, and
        // syncScorePanel sends it again, so the panel gets it twice per call.
        setRubies(getRubies() + 1);
        syncScorePanel("setRubies");
    }

    public static Sprite SpriteLoad(string spriteName)
    {
        // Resources.Load returns null when no sprite exists at that path.
        return Resources.Load<Sprite>(spriteName);
    }


    /// <summary>
    /// 获取钻数量
    /// </summary>
    public static int getRubies()
    {
        return IGPlayerDataManager.Instance.GetInt("rubies");
    }

    /// <summary>
    /// 钻 记录
    /// </summary>
    public static void setRubies(int value)
    {
        // Overwrites the stored count with value; setGolden adds instead.
        IGPlayerDataManager.Instance.SetInt("rubies", value);
        GameObject _score = GameObject.Find("_Score_Panel");
        if (_score)
        {
            _score.SendMessage("setRubies", System.String.Empty, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 获取
    /// </summary>
    public static int getGolden()
    {
        return IGPlayerDataManager.Instance.GetInt("golden");
    }

    /// <summary>
    /// 金 记录
    /// </summary>
    public static void setGolden(int count)
    {
        // Adds count to the saved amount, so a negative count subtracts. For example, 50 stored
        // plus -20 gives 30.
        int golden = IGPlayerDataManager.Instance.GetInt("golden");
        golden += count;
        IGPlayerDataManager.Instance.SetInt("golden", golden);
        GameObject _score = GameObject.Find("_Score_Panel");
        if (_score)
        {
            _score.SendMessage("setGolden", System.String.Empty, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 总付账
    /// </summary>
    public static void setTotalPrice(int count)
    {
        IGPlayerDataManager.Instance.SetInt("_TotalPrice", count);
    }

    /// <summary>
    /// 总付账
    /// </summary>
    public static void setTotalPriceFinally(int count)
    {
        // setGamePlaying writes this key and _TotalPrice with the same total. The log line reads
        // the value back after the write.
        IGPlayerDataManager.Instance.SetInt("_TotalPrice_Finally", count);
        MonoBehaviour.print(String.Format("_TotalPrice_Finally={0},count={1}", getTotalPriceFinally(),count));
    }

    /// <summary>
    /// 总付账
    /// </summary>
    public static int getTotalPrice()
    {
        return IGPlayerDataManager.Instance.GetInt("_TotalPrice");
    }
    /// <summary>
    /// 总付账
    /// </summary>
    public static int getTotalPriceFinally()
    {
        return IGPlayerDataManager.Instance.GetInt("_TotalPrice_Finally");
    }
    /// <summary>
    /// 获取当前关卡。
    /// </summary>
    public static int getLevelIndex()
    {
        return IGPlayerDataManager.Instance.GetInt("_levelIndex");
    }

    public static void setLevelIndex(int i)
    {
        IGPlayerDataManager.Instance.SetInt("_levelIndex", i);
    }
    /// <summary>
    /// 下一关
    /// </summary>
    public static void setLevelNext()
    {
        // Increments with no upper bound. Charge derives its percentage from this index.
        int index = IGPlayerDataManager.Instance.GetInt("_levelIndex");
        index += 1;
        IGPlayerDataManager.Instance.SetInt("_levelIndex", index);
    }

    ///初始化关卡。
    public static void initLevelIndex()
    {
        int index = IGPlayerDataManager.Instance.GetInt("_levelIndex");
        // Any stored value below 1, such as 0, becomes 1. Values of 1 or more are left as they
        // are.
        if (index < 1)
        {
            IGPlayerDataManager.Instance.SetInt("_levelIndex", 1);
        }
    }

    /// <summary>
    /// 获取基础记录
    /// </summary>
    public static int getInt(string key)
    {
        return IGPlayerDataManager.Instance.GetInt(key);
    }
    /// <summary>
    /// 记录基础记录
    /// </summary>
    /// <param name="key">键</param>
    /// <param name="value">记录</param>
    public static void setInt(string key, int value)
    {

        IGPlayerDataManager.Instance.SetInt(key, value);
    }

    /// <summary>
    /// 消息更新
    /// </summary>
    public static void syncScorePanel(String method)
    {
        GameObject _score = GameObject.Find("_Score_Panel");
        if (_score)
        {
            // Sent without SendMessageOptions, so Unity logs an error if nothing on the panel
            // handles the method.
            _score.SendMessage(method);
        }
    }

    #endregion

    /// <summary>
    /// 载入物体
    /// </summary>
    public static GameObject loadObject(string objectPaths)
    {
        // If nothing is found at the path, Resources.Load returns null and Instantiate then fails.
        return (GameObject)Instantiate(Resources.Load(objectPaths));
    }


    #region  游戏场景状态管理


    /// <summary>
    /// 游戏标志初始化
    /// </summary>
    public static void Reset()
    {
        _isGameOver = false;
        _starNumber = 0;
        _gameScore = 0;


    }

    /// <summary>
    /// 游戏重放
    /// </summary>
    public static void Replay()
    {
        // Only hides the game-over panel. Flags and counters are not reset here.
        IGGameOverManager._GOM.GameOverPanelHide();

    }

    /// <summary>
    /// 下一关
    /// </summary>
    public static void LaunchNextLevel()
    {
        // This in-memory index is separate from the saved _levelIndex, which setLevelNext
        // advances.
        _gameLevelsIndex++;

        Reset();
    }

    /// <summary>
    /// 更新对象
    /// </summary>
    public static void LoadGoods(GameObject _good)
    {
        // A duplicate registration is ignored, but Charge still runs afterward.
        if (GoodsList.ContainsKey(_good.GetInstanceID()))
        {
        }
        else
        {
            MonoBehaviour.print(" _good.GetInstanceID()= " + _good.GetInstanceID());
            GoodsList.Add(_good.GetInstanceID(), _good);
        }
        Charge();
    }

    public static void UnLoadGoods(GameObject _good)
    {
        if (GoodsList.ContainsKey(_good.GetInstanceID()))
        {
            GoodsList.Remove(_good.GetInstanceID());
        }
        Charge();
    }

    public static float getCharge()
    {
        float _TotalPrice = 0;
        // Adds a fixed price for each exact name match. For example, one _shape_110 and two
        // _shape_222 give 1000 + 500 + 500 = 2000. Unity names instantiated copies "name(Clone)",
        // and those do not match.
        foreach (KeyValuePair<int, GameObject> _gp in GoodsList)
        {
            if (_gp.Value == null) { continue; }

            if (_gp.Value.name == "_shape_110")
            {
                _TotalPrice += 1000;
            }

            if (_gp.Value.name == "_shape_226")
            {
                _TotalPrice += 1000;
            }


            if (_gp.Value.name == "_shape_222")
            {
                _TotalPrice += 500;
            }


            if (_gp.Value.name == "_shape_bottle")
            {
                _TotalPrice += 1000;
            }

        }

        return _TotalPrice; ;
    }

    /// <summary>
    /// 充满电
    /// </summary>
    public static void Charge()
    {
        #region 全局统计
        float _TotalPrice = getCharge();


        #endregion

        #region 结算页显示

        GameObject _billboard_loadage = GameObject.Find("_billboard_loadage");
        GameObject _billboard_carriage = GameObject.Find("_billboard_carriage");
        // Both billboards must exist; otherwise only the score panel is notified.
        if (_billboard_loadage && _billboard_carriage)
        {
            EasyFontTextMesh _score_number = _billboard_loadage.GetComponent<EasyFontTextMesh>();
            _score_number.Text = _TotalPrice + "";
            // The saved ruby count is overwritten with the current total.
            IGState.setRubies((int)_TotalPrice);
            EasyFontTextMesh _Total = _billboard_carriage.GetComponent<EasyFontTextMesh>();
            // The percentage falls as the level rises; for example, level 5 gives 16. With a total
            // of 2500 the text reads "2500X16%=400". Levels above 21 give a negative percentage.
            float level = 21 - IGState.getLevelIndex();
            _Total.Text = String.Format("{0}X{1}%={2}", _TotalPrice, level, ((_TotalPrice * level) / 100.0f));
        }

        GameObject _score = GameObject.Find("_Score_Panel");
        if (_score)
        {
            _score.SendMessage("setRubies", System.String.Empty, SendMessageOptions.DontRequireReceiver);
        }

        #endregion
    }
    #endregion

    #region 属性托管
    public static PlayingStatus Status
    {
        set
        {
            _status = value;
        }
        get
        {
            return _status;
        }
    }

    public IGScores Score
    {
        get
        {
            return _score;
        }
        set
        {
            _score = value;
        }
    }
    /// <summary>
    /// 得到摄像机
    /// </summary>
    public Camera FindCamera()
    {
        // Uses the camera on this GameObject if there is one, otherwise Camera.main.
        if (this.camera)
        {
            return this.camera;
        }
        else
        {
            return Camera.main;
        }
    }
    /// <summary>
    /// 关卡得星情况
    /// </summary>
    public static int StarNumber
    {
        get
        {
            return _starNumber;
        }
        set
        {
            _starNumber = value;
        }
    }
    /// <summary>
    /// 关卡编辑状态
    /// </summary>
    public static bool IsEditing
    {
        get
        {
            return _isEditing;
        }
        set
        {
            _isEditing = value;
        }
    }

    public static bool IsZoonOut
    {
        get
        {
            return _isZoonOut;
        }
        set
        {
            _isZoonOut = value;
        }

    }
    public static bool IsGameOver
    {
        get
        {
            return _isGameOver;
        }
        set
        {
            _isGameOver = value;
        }

    }




    public static IGLevelMode LevelData
    {
        set
        {
            _levelData = value;
        }
        get
        {
            return _levelData;
        }
    }

    public static float GridWidth
    {
        get
        {
            return _gridWidth;
        }
        set
        {
            _gridWidth = value;
        }

    }

    /// <summary>
    /// Changes sign every 0.1 s while FlashingOffset is running.
    /// </summary>
    public static float Flashing
    {
        get
        {
            return _flashing;
        }
    }

    public static float RayDistince { get { return _rayDistince; } }

    public static int LayerFlashMask
    {
        get
        {
            return _layerFlashMask;
        }
    }
    public static int LayerFlash
    {
        get
        {
            return _layerFlash;
        }
    }
    public static int LayerNormal
    {
        get
        {
            return _layerNormal;
        }
    }
    public static Dictionary<int, IGLevelMode> LevelDataList
    {
        get
        {
            return _levelDataList;
        }
    }


    public static Queue<string> SpitList
    {
        get
        {
            return _spitList;
        }
    }


    public static float StepMoveDistince
    {
        get
        {
            return _stepMoveDistince;
        }
    }

    public static float MinDistince
    {
        get
        {
            return _minDistince;
        }
    }
    #endregion
}
