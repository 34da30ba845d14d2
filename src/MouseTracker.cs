/*
 * Turns presses of the primary mouse button into a tap or a swipe in one of four directions.
 * TrackMouse must run once per frame: it records the press time and position. On the first call
 * more than 0.06 seconds after the press, it compares the start position with the current pointer
 * position and stores the outcome in _isDown or _dir. The query methods only read those fields,
 * and the outcome lasts one call, since the next call clears both.
 */
using UnityEngine;

public class MouseTracker : MonoBehaviour
{
    private Vector2 _startMousePos;

    private Vector2 _lastMousePos;

    //　スワイプ開始判定
    private bool _isDown;

    // スワイプ方向
    // 0:ナッシング
    // 1:RIGHT
    // 2:LEFT
    // 3:UP
    // 4:DOWN
    private int _dir;
    /// <summary>
    /// Time.time of the pending press; 0 means no press is waiting to be classified.
    /// </summary>
    private float _eventTime;

    //--------------------------------------------------------
    //	コンストラクタ
    //--------------------------------------------------------
    public MouseTracker()
    {
        this._eventTime = 0;
        this._dir = 0;
        this._isDown = false;
    }

    //--------------------------------------------------------
    //	マウスのトラッキング
    //	@param なし
    //	@return なし
    //--------------------------------------------------------

    public void TrackMouse()
    {
        if (Input.GetMouseButtonDown(0))
        {
            this._eventTime = Time.time;
            this._startMousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        // The end point is wherever the pointer is at sampling time; whether the button is still
        // held is not checked.
        this._lastMousePos = Input.mousePosition;
        // Example: with a press at 1.00 s, calls at 1.03 and 1.05 take the else branch. The call
        // at 1.07 classifies the press and resets _eventTime, and the call at 1.09 clears the
        // result.
        if (this._eventTime != 0f && Time.time - this._eventTime > 0.06f)
        {
            this._eventTime = 0;
            // A move under 70 screen pixels counts as a tap with no direction.
            if (Vector2.Distance(this._startMousePos, this._lastMousePos) < 70f)
            {
                this._isDown = true;
                this._dir = 0;
            }
            else
            {
                this._isDown = false;
                float dx = this._lastMousePos.x - this._startMousePos.x;
                float dy = this._lastMousePos.y - this._startMousePos.y;
                // When dx is 0 the slope is infinite and the vertical branch is taken; dx and dy
                // cannot both be 0 here, since the distance would be under 70.
                float at = dy / dx;
                // Slopes strictly between -0.5 and 0.5 are horizontal. For example, dx 100 and dy
                // 40 give 0.4, so RIGHT. dx -80 and dy 60 give -0.75, which goes vertical, and
                // because y grew the result is UP.
                if ((-0.5f < at) && (at < 0.5f))
                {
                    if (this._startMousePos.x < this._lastMousePos.x)
                    {
                        this._dir = 1; // RIGHT
                    }
                    else
                    {
                        this._dir = 2; // LEFT
                    }
                }
                else
                {
                    if (this._startMousePos.y < this._lastMousePos.y)
                    {
                        this._dir = 3; // UP
                    }
                    else
                    {
                        this._dir = 4; // DOWN
                    }
                }
            }
        }
        else
        {
            this._dir = 0;
            this._isDown = false;
        }
    }

    //--------------------------------------------------------
    //	RIGHT判定
    //	@param なし
    //	@return 判定
    //--------------------------------------------------------
    public bool IsDirRight()
    {
        if (this._dir == 1)
        {
            return true;
        }
        return false;
    }

    //--------------------------------------------------------
    //	LEFT判定
    //	@param なし
    //	@return 判定
    //--------------------------------------------------------
    public bool IsDirLeft()
    {
        if (this._dir == 2)
        {
            return true;
        }
        return false;
    }

    //--------------------------------------------------------
    //	UP判定
    //	@param なし
    //	@return 判定
    //--------------------------------------------------------
    public bool IsDirUp()
    {
        if (this._dir == 3)
        {
            return true;
        }
        return false;
    }

    //--------------------------------------------------------
    //	DOWN判定
    //	@param なし
    //	@return 判定
    //--------------------------------------------------------
    public bool IsDirDown()
    {
        if (this._dir == 4)
        {
            return true;
        }
        return false;
    }

    //--------------------------------------------------------
    //	単押し判定
    //	@param なし
    //	@return 判定
    //--------------------------------------------------------

    public bool IsJustPush()
    {
        return this._isDown;
    }

}
