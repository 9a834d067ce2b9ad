using UnityEngine;

/// <summary>
/// The rows of the list windows: clones of a template row under a grid.
/// </summary>
public static class GridItems
{
    /// <summary>
    /// A clone of template under grid, named name, at the grid's origin and unscaled; it stays as
    /// inactive as the template.
    /// </summary>
    public static GameObject Add(GameObject template, UIGrid grid, string name)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(template);
        obj.name = name;
        obj.transform.parent = grid.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        return obj;
    }

    /// <summary>
    /// Destroys every row; they leave the grid at once.
    /// </summary>
    public static void Clear(UIGrid grid)
    {
        for (int i = grid.transform.childCount, j = 0; j < i; j++)
        {
            Object.Destroy(grid.transform.GetChild(j).gameObject);
        }
        grid.transform.DetachChildren();
    }
}
