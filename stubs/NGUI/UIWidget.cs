// Stand-in for NGUI's widgets (UIWidget and the label, sprite and texture widgets the game uses).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UITexture : UIWidget
{
}
