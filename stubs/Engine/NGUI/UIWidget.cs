// Stands in for NGUI 2.x (Tasharen Entertainment): widgets (UIWidget, UISprite, UISlicedSprite,
// UITiledSprite, UILabel), UIAtlas, UIPanel and UIDrawCall. Nothing is drawn: they hold their state.
// Optional references (null: none) are properties, so the engine's scene-data wiring leaves them null.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	/// <summary>Size in local units; the transform's scale makes it pixels.</summary>
	public virtual Vector2 relativeSize { get { return new Vector2(1f, 1f); } }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas { get; set; }
	public string spriteName;

	/// <summary>The atlas entry of spriteName (with no atlas, an entry of the default size).</summary>
	public UIAtlas.Sprite sprite
	{
		get { return atlas != null ? atlas.GetSprite(spriteName) : new UIAtlas.Sprite(spriteName); }
	}
}

public class UISlicedSprite : UISprite { }

public class UITiledSprite : UISlicedSprite
{
	// The project's own additions: a building's footprint in tiles and its height, from prefab data.
	public int _num;
	public float _height;
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
	public int lineWidth;
	public int maxLineCount;

	/// <summary>Lines and characters of the text, a character being one unit wide (the label's
	/// scale is the font size); lines wrap at lineWidth pixels and stop at maxLineCount.</summary>
	public override Vector2 relativeSize
	{
		get
		{
			string s = text ?? "";
			int perLine = lineWidth > 0 ? System.Math.Max(1, (int)(lineWidth / System.Math.Max(1f, transform.localScale.x))) : int.MaxValue;
			int lines = 0, widest = 0;
			foreach (string part in s.Split('\n'))
			{
				int len = part.Length;
				lines += len == 0 ? 1 : (len + perLine - 1) / perLine;
				widest = System.Math.Max(widest, System.Math.Min(len, perLine));
			}
			if (maxLineCount > 0 && lines > maxLineCount) lines = maxLineCount;
			return new Vector2(widest, lines);
		}
	}
}

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
		public Rect outer = new Rect(0f, 0f, 64f, 64f);

		public Sprite(string name) { this.name = name; }
	}

	readonly System.Collections.Generic.Dictionary<string, Sprite> mSprites = new System.Collections.Generic.Dictionary<string, Sprite>();

	/// <summary>Every name has an entry: art is not loaded, so each sprite has the default size.</summary>
	public Sprite GetSprite(string name)
	{
		string key = name ?? "";
		Sprite s;
		if (!mSprites.TryGetValue(key, out s)) mSprites[key] = s = new Sprite(name);
		return s;
	}
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, HardClip, AlphaClip, SoftClip }
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 clipRange = Vector4.zero;
}
