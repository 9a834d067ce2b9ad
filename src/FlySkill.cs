/*
 * Flies a skill icon along a curve. Showskill sets the icon sprite and configures the attached
 * HelperCurve to run from this object's current local position to FlyPos. OnEnd, documented as the
 * curve's completion callback, then returns the object to the pool under the key "FlySkill".
 */
using UnityEngine;

public class FlySkill : UIController
{
    HelperCurve curve;
    /// <summary>
    /// 跳跃技能时显示的技能Icon效果
    /// </summary>
    /// <param name="iconName"></param>
    public void Showskill(string iconName, Vector3 FlyPos)
    {
        transform.FindChild("sprIcon").GetComponent<UISlicedSprite>().spriteName = iconName;

        curve = GetComponent<HelperCurve>();
        curve.StartPoint = transform.localPosition;
        curve.EndPoint = FlyPos;
        // The curve is given this controller and its mid offset before Reset runs, so Reset sees
        // every parameter set above.
        curve.uiController = this;
        curve.MidOffset = new Vector2(0.5f, 0.2f);
        curve.Reset();

    }

    /// <summary>
    /// 曲线动画完成回调函数
    /// </summary>
    /// <param name="name"></param>
    public override void OnEnd(string name)
    {
        UnitySingleton<PoolManager>.GetInstance().BackPool("FlySkill", this.gameObject);
    }
}
