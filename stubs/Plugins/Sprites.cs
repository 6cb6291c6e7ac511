// Stand-ins for the 2D Toolkit, NGUI and Easy Touch components that the scripts use, not those
// plug-ins: components that keep what the scripts set on them.
using UnityEngine;

/// <summary>2D Toolkit sprite animator: keeps the clip last played.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	public string lastClip;
	public void Play(string clipName) { lastClip = clipName; }
}

/// <summary>2D Toolkit sprite.</summary>
public class tk2dSprite : MonoBehaviour
{
	public int SortingOrder;
}

/// <summary>2D Toolkit text.</summary>
public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public int SortingOrder;
}

/// <summary>2D Toolkit button.</summary>
public class tk2dButton : MonoBehaviour { }

/// <summary>NGUI label.</summary>
public class UILabel : MonoBehaviour
{
	public string text;
	public Color color;
}

/// <summary>NGUI sprite.</summary>
public class UISprite : MonoBehaviour
{
	public string spriteName;
}

/// <summary>Easy Touch button.</summary>
public class ETCButton : MonoBehaviour { }
