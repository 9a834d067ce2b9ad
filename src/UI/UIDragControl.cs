using UnityEngine;

/// <summary>
/// Sits on a drag panel (beside its UIDraggablePanel): a list that fits in one page (showNum rows)
/// cannot be dragged, and the panel springs back to a row, itemSize apart along the panel's drag
/// axis, counted from where it stood at the first Init.
/// </summary>
public class UIDragControl : MonoBehaviour
{
    public float itemSize = 100f;

    UIDraggablePanel panel;
    Vector3 startPos;
    int itemCount;
    int pageNum;

    /// <summary>
    /// count rows, showNum of them in one page; the panel springs to row index (0: the first).
    /// </summary>
    public void Init(int count, int showNum, int index = 0)
    {
        if (panel == null)
        {
            panel = GetComponent<UIDraggablePanel>();
            startPos = transform.localPosition;
        }
        itemCount = count;
        pageNum = showNum;
        panel.enabled = count > showNum;
        MoveTo(index);
    }

    /// <summary>
    /// Back to the first row.
    /// </summary>
    public void ReSetItem()
    {
        MoveTo(0);
    }

    void MoveTo(int index)
    {
        index = Mathf.Clamp(index, 0, Mathf.Max(0, itemCount - pageNum));
        SpringPanel.Begin(gameObject, startPos + panel.scale * (index * itemSize), 13f);
    }
}
