using UnityEngine;

/// <summary>
/// Shows a whole number with one sprite per digit: child "Num0" is the first digit and the
/// template for the others ("Num1", "Num2", ... are cloned from it as needed); each digit shows
/// sprite spritePrefix + digit, laid out centred, spacing apart.
/// </summary>
public class UINumSprite : MonoBehaviour
{
    public string spritePrefix = "Num_";
    public float spacing = 30f;

    [SerializeField] int mValue = 0;

    public int Value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            ShowNum();
        }
    }

    void ShowNum()
    {
        string str = mValue.ToString();
        Transform template = transform.FindChild("Num0");
        int count = Mathf.Max(str.Length, transform.childCount);
        for (int i = 0; i < count; i++)
        {
            Transform digit = transform.FindChild("Num" + i);
            if (i >= str.Length)
            {
                if (digit != null)
                {
                    digit.gameObject.SetActive(false);
                }
                continue;
            }
            if (digit == null)
            {
                GameObject obj = (GameObject)GameObject.Instantiate(template.gameObject);
                obj.name = "Num" + i;
                obj.transform.parent = transform;
                obj.transform.localScale = template.localScale;
                digit = obj.transform;
            }
            digit.gameObject.SetActive(true);
            digit.localPosition = new Vector3((i - (str.Length - 1) / 2f) * spacing, 0, template.localPosition.z);
            digit.GetComponent<UISprite>().spriteName = spritePrefix + str[i];
        }
    }
}
