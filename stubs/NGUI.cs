// A stand-in for the NGUI add-on (Tasharen Entertainment), not the product: the widgets the game's scripts use, holding their values;
// tweens put the transform at their end at once. Clicks reach the game as NGUI's OnClick, sent by the host.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UIPopupList : MonoBehaviour
{
    public string value;
}

public class UIScrollBar : MonoBehaviour { }
public class UIGrid : MonoBehaviour { }
public class UIPlaySound : MonoBehaviour { }

public class TweenPosition : MonoBehaviour
{
    public Vector3 from, to;
    public void PlayForward() => transform.localPosition = to;
    public void PlayReverse() => transform.localPosition = from;
}

public class TweenScale : MonoBehaviour
{
    public Vector3 from, to;
    public void PlayForward() => transform.localScale = to;
    public void PlayReverse() => transform.localScale = from;
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject child = Object.Instantiate(prefab);
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        return child;
    }
}
