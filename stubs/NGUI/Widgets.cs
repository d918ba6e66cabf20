// A small replacement for NGUI's widgets, which are not served by any registry: a widget's colour, a label's text
// and a sprite's fill, kept for the game and the example to read; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color = color with { a = value }; }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public float fillAmount = 1.0f;
}
