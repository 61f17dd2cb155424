/*
 * Handles the in-game controls. Each frame it reads either touches or the left mouse button, as
 * useTouch chooses, and does a point raycast at the pointer's world position. A hit on the
 * carstalls handle starts a drag that wakes the player's physics, starts play if needed and slides
 * the handle vertically. Other hits start a press effect, and the rotate buttons set the player's
 * turn input. The pressed transform is kept in the button field between press and release, and the
 * release passes it to ButtonUp, which acts by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 控制板容器.
/// </summary>
public class IGControlPanel : MonoBehaviour
{
    /// <summary>
    /// -1 sets every bit, so the raycasts test all layers unless the inspector narrows the mask.
    /// </summary>
    public LayerMask mask = -1;
    public Camera _camera;
    public bool useTouch;
    private RaycastHit2D hit;
    private Vector3 inputPos;

    /// <summary>
    /// Set on press and read on release; a press on empty space leaves it null, so that release
    /// does nothing.
    /// </summary>
    private Transform button;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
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
            inputPos = _camera.ScreenToWorldPoint(Input.mousePosition);
            inputPos.z = 0;
            // A zero direction turns the cast into a point test at inputPos; z was zeroed above to
            // keep the origin in the 2D plane.
            hit = Physics2D.Raycast(inputPos, new Vector2(), 10.1f, mask);
            if (hit.collider != null)
            {
                button = hit.transform;

                if (hit.collider.name == "carstalls")
                {  // 推动
                    StartCoroutine(DragObject(hit.collider.gameObject));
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
            }
        }
    }

    /// <summary>
    /// Buttons the event.
    /// 按钮事件.
    /// </summary>
    /// <returns>The event.</returns>
    /// <param name="btn">Number btn.</param>
    public IEnumerator ButtonEvent(GameObject btn)
    {
        // The button is scaled by 1.25 while held and by 0.8 after, so 1.25 × 0.8 = 1 restores the
        // original size.
        button.transform.localScale = button.transform.localScale * 1.25f;
        if (btn.name == "_rotate_left")
        {
            // Left sets _ratate to 1 and right to -1; nothing here resets it on release.
            IGPlayerControl.Instance._ratate = 1.0f;
        }
        if (btn.name == "_rotate_right")
        {
            IGPlayerControl.Instance._ratate = -1.0f;
        }

        while (Input.GetMouseButton(0))
        {
            yield return 0;
        }
        button.transform.localScale = button.transform.localScale * 0.8f;
    }

    /// <summary>
    /// Drags the object.
    /// </summary>
    /// <returns>The object.</returns>
    /// <param name="btn">Number btn.</param>
    public IEnumerator DragObject(GameObject btn)
    {
        GameObject _player = IGState.getPlayer();
        // The player turns dynamic on the first grab, so physics moves it from then on.
        _player.rigidbody2D.isKinematic = false;  // 转换拖曳方式成动力学
        if (IGState.Status != PlayingStatus.playing)
        {
            StartCoroutine(IGState.setGamePlaying());
        }
        button.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

        while (Input.GetMouseButton(0))
        {
            // Only y follows the pointer; x and z stay, so the handle slides on a vertical track.
            btn.transform.position = new Vector3(btn.transform.position.x,
               _camera.ScreenToWorldPoint(Input.mousePosition).y,
                   btn.transform.position.z);
            yield return 0;
        }
        button.transform.localScale = new Vector3(1f, 1, 1);
    }

    /// <summary>
    /// Gets the touches.
    /// </summary>
    private void GetTouches()
    {
        foreach (Touch touch in Input.touches)
        {
            inputPos = _camera.ScreenToWorldPoint(touch.position);
            inputPos.z = 0;
            if (touch.phase == TouchPhase.Began && touch.phase != TouchPhase.Canceled)
            {
                // Every touch shares the single button field, so with several touches the latest
                // hit wins.
                hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), IGState.RayDistince, mask);
                if (hit.collider != null)
                {
                    button = hit.transform;
                    // On a device the mouse follows the touch, so the handle drags as with a click.
                    if (hit.collider.name == "carstalls")
                    {
                        StartCoroutine(DragObject(hit.collider.gameObject));
                    }

                    // On touch every hit, handle included, shrinks to 0.8 on press, and release
                    // sets it back to exactly 1.
                    button.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                else
                {
                    button = null;
                }
            }
            else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (button == null)
                {
                    continue;
                }
                ButtonUp(button);
                button.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    /// <summary>
    /// Reset the specified _btn.
    /// 重置..
    /// </summary>
    /// <param name="_btn">Number btn.</param>
    private void Reset(GameObject _btn)
    {
        // Clamps the handle's local y to -3..3 (z forced to 0), then maps it linearly: y = -3
        // gives _forward 0 and maxSpeed 0, y = 0 gives 0.5 and 25, y = 3 gives 1 and 50.
        if (_btn.transform.localPosition.y > 3)
        {
            _btn.transform.localPosition = new Vector3(_btn.transform.localPosition.x, 3, 0);
        }
        if (_btn.transform.localPosition.y < -3)
        {
            _btn.transform.localPosition = new Vector3(_btn.transform.localPosition.x, -3, 0);
        }
        IGPlayerControl.Instance._forward = (_btn.transform.localPosition.y + 3) / 6.0f;
        IGPlayerControl.Instance.maxSpeed = 50 * IGPlayerControl.Instance._forward;
    }

    /// <summary>
    /// Buttons the up.
    /// </summary>
    public void ButtonUp(Transform button)
    {
        print(" button.name = " + button.name);
        // Lower-casing and dropping (clone) let a spawned copy named carstalls(Clone) match its
        // base name.
        switch (button.name.ToLower().Replace("(clone)", string.Empty))
        {
            case "carstalls":
                Reset(button.gameObject);
                break;
            // Rotate buttons do nothing on release; their press already set the turn input.
            case "_rotate_left":
                break;
            case "_btn_next":
                IGManager.Instance.NextLevel();
                break;
            case "_btn_replay":
            case "replay":
                IGManager.Instance.Replay();
                break;
            case "_ui_mainmenu":
                IGManager.Instance.MainMenu();
                break;
            case "_rotate_right":
                break;
            case "jalleria_logo":
                Application.OpenURL("http://studio.example/page");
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
}
