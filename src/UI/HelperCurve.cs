using UnityEngine;

/// <summary>
/// Flies its object along a curve from StartPoint to EndPoint (local positions); Reset starts the
/// flight and its end calls uiController.OnEnd(name).
/// </summary>
public class HelperCurve : MonoBehaviour
{
    public Vector3 StartPoint = Vector3.zero;
    public Vector3 EndPoint = Vector3.zero;
    public UIController uiController;
    /// <summary>
    /// x: where the curve's control point lies along the line (0 start, 1 end); y: how far it is
    /// raised from the line, as a part of the line's length.
    /// </summary>
    public Vector2 MidOffset = new Vector2(0.5f, 0f);
    public float duration = 0.5f;

    bool bPlay = false;
    float useTime = 0f;
    Vector3 midPoint;

    public void Reset()
    {
        Vector3 line = EndPoint - StartPoint;
        Vector3 normal = new Vector3(-line.y, line.x, 0);
        midPoint = StartPoint + line * MidOffset.x + normal * MidOffset.y;
        useTime = 0f;
        bPlay = true;
        transform.localPosition = StartPoint;
    }

    void Update()
    {
        if (!bPlay)
        {
            return;
        }
        useTime += Time.deltaTime;
        float t = (duration > 0f) ? Mathf.Clamp01(useTime / duration) : 1f;
        // 二次贝塞尔曲线
        transform.localPosition = StartPoint * ((1 - t) * (1 - t)) + midPoint * (2 * t * (1 - t)) + EndPoint * (t * t);
        if (t >= 1f)
        {
            bPlay = false;
            if (uiController != null)
            {
                uiController.OnEnd(name);
            }
        }
    }
}
