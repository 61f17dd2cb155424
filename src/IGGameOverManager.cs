/*
 * Runs the game-over panel. Awake publishes the instance in a static field, and Start puts the
 * panel, its direct children and the score panel on the GUI sorting layer with fixed orders.
 * onComplete shows the background and derives a charge rate, loss, reward and earnings from
 * IGState. It writes each value to a named text label, stores the earnings as gold and shows a
 * random sign line; GameOverPanelHide hides the background again.
 */
using UnityEngine;
using System;

public class IGGameOverManager : MonoBehaviour
{
    public static IGGameOverManager _GOM;

    void Awake()
    {
        _GOM = this;
    }

    /// <summary>
    /// Hides the background that onComplete shows.
    /// </summary>
    public void GameOverPanelHide()
    {
        GameObject _back = GameObject.Find("_GameOverPanel_Background");
        _back.GetComponent<SpriteRenderer>().enabled = false;
    }

    // Use this for initialization
    void Start()
    {
        GetComponent<Renderer>().sortingLayerName = "GUI";
        GetComponent<Renderer>().sortingOrder = 100;
        // Names containing replay get order 1000 and the rest 1001, then exact names override:
        // Colored at 1005 sits above Coloredback at 1004.
        foreach (Transform _item in transform)
        {
            _item.GetComponent<Renderer>().sortingLayerName = "GUI";

            if (_item.name.Contains("replay"))
            {
                _item.GetComponent<Renderer>().sortingOrder = 1000;
            }
            else
            {
                _item.GetComponent<Renderer>().sortingOrder = 1001;
            }
            if (_item.name == "_GameOverPanelBackground")
            {
                  _item.GetComponent<Renderer>().sortingOrder = 1;
            }
            if (_item.name == "Colored")
            {
                  _item.GetComponent<Renderer>().sortingOrder = 1005;
            }
            if (_item.name == "Coloredback")
            {
                  _item.GetComponent<Renderer>().sortingOrder = 1004;
            }
        }

        // Score_add
        GameObject _scorePanel = GameObject.Find("_Score_Panel");
        // The score panel is optional; if it is absent it is skipped.
        if (_scorePanel)
        {
            _scorePanel.GetComponent<Renderer>().sortingLayerName = "GUI";
            _scorePanel.GetComponent<Renderer>().sortingOrder = 2;
        }
    }

    private void onComplete()
    {
        GameObject _back = GameObject.Find("_GameOverPanel_Background");
        SpriteRenderer spriteR = _back.GetComponent<SpriteRenderer>();
        spriteR.enabled = true;

        print(string.Format("onComplete getTotalPriceFinally ={0} , getCharge={1},getUsingTotaltime ()={2}"
            ,IGState.getTotalPriceFinally()
            ,IGState.getCharge()
            ,IGState.getUsingTotaltime()));

        // A charge of 300 against a total of 1200 gives a rate of 25; when either value is 0, the
        // next check forces the rate to 0.
        float clickRateToMoney = (IGState.getCharge() / IGState.getTotalPriceFinally()) * 100;
        if (IGState.getCharge() == 0 || IGState.getTotalPriceFinally() == 0)
        {
            clickRateToMoney = 0;
        }

        showMessages("_GameOverPanel_1task", clickRateToMoney + "%");

        float loss = IGState.getTotalPriceFinally() - IGState.getCharge();
        showMessages("_GameOverPanel_2loss", (loss) + "");

        // 计算实际效果收入 loss + 奖励.
        float reward = (3000f - (IGState.getUsingTotaltime() * 100f)) * (clickRateToMoney / 100);

        // Reward loses 100 per time unit from 3000 and is scaled by the rate: 12 units at 25%
        // gives 1800 × 0.25 = 450; past 30 units it would go negative, so it is clamped to 0.
        if (reward < 0)
        {
            reward = 0;
        }

        showMessages("_GameOverPanel_3reward", reward + "");

        // 将是任务完成的最终数目，更有任务完成amount
         float lastMoney = (reward - loss) + (IGState.getCharge() * 0.2f);
         // With those figures the earnings are 450 - 900 + 60 = -390; the truncated int goes to
         // setGolden, and the label then shows whatever getGolden returns.
         showMessages("_GameOverPanel_4earning", (lastMoney + ""));
        IGState.setGolden((int)lastMoney);
        int golden = IGState.getGolden();

        /// 今天完成的货币收入...
        showMessages("_GameOverPanel_5grossincome", (golden + ""));

        showUserSign();
    }

        // userSign //  file name user.txt
        private void showUserSign()
        {
            string _files = IGManager.Instance .LoadTextAsset("user");  // 获取 assets 里面的文本数据
            string[] _signs = _files.Split(',');  // 按照逗号分隔字符..

            System.Random rd = new System.Random();
            // The upper bound is exclusive, so any comma-separated entry can be picked.
            int rdSign = rd.Next(0, _signs.Length);
            GameObject _usersign = GameObject.Find("_GameOverPanel_Usersign");
            EasyFontTextMesh _text = _usersign.GetComponent<EasyFontTextMesh>();
            _text.Text = _signs[rdSign];
        }

        private void showMessages(string _lablename , string _messages)
        {
            // Each label is found by name on every call and must carry an EasyFontTextMesh.
            GameObject _go = GameObject.Find(_lablename);
            EasyFontTextMesh _text = _go.GetComponent<EasyFontTextMesh>();
            _text.Text = _messages;
        }

        // Update is called once per frame
        void Update()
    {

    }
}
