/*
 * Implements an on-screen virtual joystick fed by TouchScript events. A touch that begins inside
 * the circular background is tracked by its id. Update then moves the knob toward that touch,
 * clamped to the ring's edge, and turns the knob's displacement into horizontal and vertical
 * values between -1 and 1, which GetAxis returns. OnGUI draws the ring and the knob in GUI
 * coordinates, so touch y values are flipped with Screen.height before they are compared. Start
 * subscribes the handlers and fixes the ring centre.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TouchScript.Events;
using TouchScript;
using TouchScript.Hit;

public class TouchInput : MonoBehaviour
{
    #region Public Parameters

    //控制区偏移量，比例
    public Vector2 offset;

    public Texture2D background;

    public Texture2D button;

    /// <summary>
    /// This is the ring's diameter in pixels. Integer division by 2 gives the radius used for hit
    /// tests and axis scaling, so 101 yields a radius of 50.
    /// </summary>
    public int backgroundSize;

    public int buttonSize;
    #endregion

    #region Private Parameters

    /// <summary>
    /// 绘制圆形背景的中心点
    /// </summary>
    private Vector2 touchCenterPoint;

    /// <summary>
    /// 绘制圆形按钮的点 
    /// </summary>
    private Vector2 buttonPoint;

    /// <summary>
    /// 手指是否触摸到了背景
    /// </summary>
    private bool touchBackground;

    /// <summary>
    /// Horizontal的轴偏移量
    /// </summary>
    private float horizontalOffset;

    /// <summary>
    /// Vertical的轴偏移量
    /// </summary>
    private float verticalOffset;

    private TouchEventArgs key;

    #endregion

    /// <summary>
    /// 按钮被触摸到的触摸点的ID
    /// </summary> 
    public int pointId = -1;

    /// <summary>
    /// 当前触摸的所有触摸点信息
    /// </summary>
    private Dictionary<string, TouchScript.TouchPoint> touchPoints = new Dictionary<string, TouchScript.TouchPoint>();

    /// <summary>
    /// 是否显示操纵杆
    /// </summary>
    public bool showButton = true;
    /// <summary>
    /// Use this for initialization
    /// </summary>

    void Start()
    {
        showButton = true;
        // Only these handlers fill touchPoints and set pointId; Update reads them only after the
        // began handler has set touchBackground.
        TouchScript.TouchManager.Instance.TouchesBegan += TouchBeganHandler;
        TouchScript.TouchManager.Instance.TouchesEnded += TouchEndHandler;

        // Offset is a fraction of the space left beside the ring. For example, with screen width
        // 800, size 200 and offset.x 0.1, the centre x is 600 × 0.1 + 100 = 160. In GUI
        // coordinates an offset.y of 0 puts the ring at the top.
        touchCenterPoint = new Vector2((Screen.width - backgroundSize) * offset.x + backgroundSize / 2,
            (Screen.height - backgroundSize) * offset.y + backgroundSize / 2);

        buttonPoint = touchCenterPoint;

        

    }

    /// <summary>
    /// 显示UI
    /// </summary>
    void OnGUI()
    {
        if (showButton)
        {
            // Each rect is centred on its point by subtracting half the size.
            GUI.DrawTexture(new Rect(touchCenterPoint.x - backgroundSize / 2, touchCenterPoint.y - backgroundSize / 2, backgroundSize, backgroundSize), background);
            GUI.DrawTexture(new Rect(buttonPoint.x - buttonSize / 2, buttonPoint.y - buttonSize / 2, buttonSize, buttonSize), button);
        }
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        //检测是否真正触摸到了按钮控制区
        if (touchBackground)
        {
            //如果真的触摸屏幕并且在控制的范围里
            //计算当前触摸点距离touchCenterPoint（中心点）的距离间隔
            if (IsOnBackground())
                buttonPoint = Vector2.Lerp(buttonPoint,
                new Vector2(touchPoints[pointId.ToString()].Position.x, Screen.height - touchPoints[pointId.ToString()].Position.y), Time.time);
            else
            {
                //如果不在你控制的范围里面
                //计算触摸点与按钮背景中心点连线与圆形背景的交点 
                //即无限接近Input.mousePosition
                var v1 = new Vector2(touchPoints[pointId.ToString()].Position.x, Screen.height - touchPoints[pointId.ToString()].Position.y);
                // The knob goes where the line from the centre to the finger meets the ring. With
                // radius 50 and the finger at (+300, +400) from the centre, the direction is (0.6,
                // 0.8) and the knob lands at (+30, +40).
                Vector2 v2 = Vector3.Normalize(v1 - touchCenterPoint) * backgroundSize / 2;
                buttonPoint = v2 + touchCenterPoint;
            }
            //这里计算出按钮中心的偏移量，用于对外的轴（Aixs）功能
            horizontalOffset = (buttonPoint.x - touchCenterPoint.x) / (backgroundSize / 2);
            // Dividing by the radius maps the displacement to the range -1 to 1. A knob 25 px
            // right of centre with backgroundSize 100 gives 0.5. A backgroundSize below 2 makes
            // the divisor zero.
            verticalOffset = (buttonPoint.y - touchCenterPoint.y) / (backgroundSize / 2);
        }
        else
        {
            //如果没有在触摸屏幕上的话，则按钮返回原点
            buttonPoint = Vector2.Lerp(buttonPoint, touchCenterPoint, Time.time);
        }
    }

    /// <summary>
    /// 判断按钮是否在背景上
    /// </summary>
    private bool IsOnBackground()
    {
        // This requires an entry for pointId in touchPoints, or the dictionary indexer throws. A
        // finger exactly on the rim counts as inside.
        var v1 = new Vector2(touchPoints[pointId.ToString()].Position.x, Screen.height - touchPoints[pointId.ToString()].Position.y);
        return Vector2.Distance(v1, touchCenterPoint) <= backgroundSize / 2;
    }

    /// <summary>
    /// 触摸结束事件
    /// </summary> 
    private void TouchEndHandler(object sender, TouchEventArgs e)
    {
        // Only the end of the tracked touch resets the stick, and only if that touch was stored;
        // other touches ending are ignored. Once touchBackground is cleared, Update returns the
        // knob to the centre.
        var touch = e.TouchPoints.FirstOrDefault(t => t.Id == pointId);
        if (touch != null)
        {
            if (touchPoints.ContainsKey(pointId.ToString()))
            {
                touchPoints.Remove(pointId.ToString());

                //恢复
                horizontalOffset = 0;
                verticalOffset = 0;
                touchBackground = false;
            }
        }
    }

    /// <summary>
    /// 触摸开始事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TouchBeganHandler(object sender, TouchEventArgs e)
    {
        bool res = false;
        //检查按下的屏幕位置是否触发了背景区域
        foreach (var touch in TouchManager.Instance.TouchPoints)
        {
            // Every active touch is scanned, not only the touches in this event. The first one
            // inside the ring sets touchBackground and, if its id is new, becomes pointId.
            var v1 = new Vector2(touch.Position.x, Screen.height - touch.Position.y);
            if (Vector2.Distance(v1, touchCenterPoint) <= backgroundSize / 2)
            {
                res = true;//如果包含
                touchBackground = true;

                //若尚未存储该触摸点，则记录它并设为pointId
                if (!touchPoints.ContainsKey(touch.Id.ToString()))
                {
                    pointId = touch.Id;
                    touchPoints.Add(touch.Id.ToString(), touch);
                }
                // Returning at the first hit means later touches are never examined.
                return;
            }
        }
        //如果没有触发背景区域，则以当前pointId记录第一个触摸点
        if (!res)
        {
            // No touch hit the ring. The event's first touch is stored under the current pointId
            // key, which is "-1" before any touch is tracked. touchBackground is left unchanged.
            if (!touchPoints.ContainsKey(pointId.ToString()))
            { 
                touchPoints.Add(pointId.ToString(), e.TouchPoints[0]);
            }        
        }
    }

    /// <summary>
    /// 轴偏移量
    /// </summary> 
    public float GetAxis(TouchAxes touchAxes)
    {
        // Any value other than Horizontal returns the vertical axis. Both values hold their last
        // result until the tracked touch ends.
        if (touchAxes == TouchAxes.Horizontal)
            return horizontalOffset;
        else
            return verticalOffset;
    }
}

/// <summary>
/// Maps each object to the first touch point added for it; a repeated Add for the same object is
/// ignored.
/// </summary>
public class TouchPointList
{
    Dictionary<GameObject, TouchScript.TouchPoint> points = new Dictionary<GameObject, TouchScript.TouchPoint>();

    public void Add(GameObject go, TouchScript.TouchPoint point)
    {
        if (!points.ContainsKey(go))
            points.Add(go, point);
    }
}
