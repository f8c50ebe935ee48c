// Stand-in for NGUI, the UI kit (outside code): widgets that hold their values; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour { public Color color = Color.white; }
public class UILabel : UIWidget { public string text = ""; }
public class UITexture : UIWidget { }
public class UIPanel : MonoBehaviour { public int depth; }

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}
