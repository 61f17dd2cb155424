/*
 * Handles pointer input. Each frame it reads touches or the left mouse button, as useTouch
 * chooses, and does a point raycast from the main camera. Objects tagged Shape are dragged freely
 * in x and y while held, and other hits get a press effect. The pressed transform waits in the
 * button field until release, when ButtonUp acts on its name. Play starts the game, and the four
 * shape names load or unload the item depending on what lies below it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用户的输入.
/// </summary>
public class IGInputMainManager : MonoBehaviour
{

    public bool useTouch;
    public bool _isBuyPanel;  // 是否设定购买..

    private RaycastHit2D hit;
    private Vector3 inputPos;

    private Transform button;

    /// <summary>
    /// -1 sets every bit, so raycasts test all layers unless the mask is narrowed.
    /// </summary>
    public LayerMask mask = -1;

    // Update is called once per frame
    void Update()
    {
        if (useTouch)
        {
            GetTouches();
        }
        else
        {
            GetClicks();
        }
    }

    private void GetClicks()
    {
        if (Input.GetMouseButtonDown(0))
        {
            inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            inputPos.z = 0;

            // A zero direction makes this a point test at the pointer's world position; z was
            // cleared first.
            hit = Physics2D.Raycast(inputPos, new Vector2(), 10.1f, mask);
            if (hit.collider != null)
            {

                button = hit.transform;
                // 投射到的物体名称获取
                if (hit.collider.tag == "Shape")
                {  // 拖入
                    StartCoroutine(DragObject(hit.transform.gameObject));
                }
                else
                {
                    StartCoroutine(ButtonEvent(hit.collider.gameObject));
                }
            }
            else
            {
                button = null;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (button != null)
            {
                ButtonUp(button);
                // This scale reset repeats the one in ButtonUp.
                button.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }


    public IEnumerator ButtonEvent(GameObject btn)
    {
        // The button is enlarged 1.25 times while held, then set back to exactly 1 rather than
        // shrunk relatively.
        button.transform.localScale = button.transform.localScale * 1.25f;
        while (Input.GetMouseButton(0))
        {
            yield return 0;
        }
        button.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Drags the object.
    /// </summary>
    /// <returns>The object.</returns>
    /// <param name="btn">Number btn.</param>
    public IEnumerator DragObject(GameObject btn)
    {
        Camera mainCamera = Camera.main;

        while (Input.GetMouseButton(0))
        {
            // A destroyed object tests false, so the loop keeps waiting for release without
            // touching it.
            if (btn)
            {
                // The object follows the pointer in x and y and keeps its own z.
                btn.transform.position = new Vector3(mainCamera.ScreenToWorldPoint(Input.mousePosition).x,
                    mainCamera.ScreenToWorldPoint(Input.mousePosition).y,
                        btn.transform.position.z);
            }
            yield return 0;
        }
    }

    /// <summary>
    /// Buttons the up.
    /// </summary>
    public void ButtonUp(Transform button)
    {
        button.transform.localScale = new Vector3(1, 1, 1);
        print(" button.name = " + button.name);
        // Lower-casing and dropping (clone) let spawned copies such as _shape_110(Clone) match.
        switch (button.name.ToLower().Replace("(clone)", string.Empty))
        {
            case "play":
                IGManager.Instance.Play();
                break;
            //////////////////////////添加物品
            case "_shape_bottle":
            case "_shape_222":
            case "_shape_226":
            case "_shape_110":
                LoadGoods(button.gameObject);
                break;
            case "Resume":
                  StartCoroutine("Resume");
                  break;
            case "Retry":
                  StartCoroutine("Restart");
                  break;
            case "Quit":
                  StartCoroutine("QuitToMain");
                  break;
        }
    }

    private void LoadGoods(GameObject _good)
    {
        bool _onlySell = false;
        RaycastHit2D[] hits;

        // Casts straight down from the item with no length limit or layer mask, collecting every
        // collider on that line.
        hits = Physics2D.RaycastAll(_good.transform.position, -Vector2.up);
        for (int i = 0; i < hits.Length; i++)
        {
            print("  hits[i].collider.name  = " + hits[i].collider.gameObject.tag);
            // _onlySell turns true if any hit is tagged Player or PlayerTrailer; then the item is
            // loaded, otherwise it is unloaded.
            if (hits[i].collider.gameObject.tag == "PlayerTrailer" || hits[i].collider.gameObject.tag == "Player")
            {
                _onlySell = true;
            }
        }

        // 加载与摧毁货物... 不然只售卖..
        if (_onlySell)
        {
            IGState.LoadGoods(_good);
        }
        else
        {
            IGState.UnLoadGoods(_good);
        }

        print(" GoodsList = " + IGState.GoodsList.Count);

    }

    private void GetTouches()
    {
        foreach (Touch touch in Input.touches)
        {
            inputPos = Camera.main.ScreenToWorldPoint(touch.position);
            inputPos.z = 0;
            if (touch.phase == TouchPhase.Began && touch.phase != TouchPhase.Canceled)
            {
                hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), IGState.RayDistince, mask);
                if (hit.collider != null)
                {

                    // All touches share the single button field, so with several touches the
                    // latest hit wins.
                    button = hit.transform;
                    if (hit.collider.tag == "Shape")
                    {
                        StartCoroutine(DragObject(hit.transform.gameObject));
                    }

                    // Every touched object, dragged shapes included, shrinks to 0.8; ButtonUp sets
                    // it back to 1 on release.
                    button.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                else
                {
                    button = null;
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                // A touch that began on empty space leaves button null, so its end is skipped.
                if (button == null)
                {
                    continue;
                }
                ButtonUp(button);
            }
        }
    }
}
