// Stand-in for NGUI's widgets (labels, sprites, textures, panels, roots, anchors), headless: they hold what the game sets.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	public Transform cachedTransform
	{
		get { return transform; }
	}

	public GameObject cachedGameObject
	{
		get { return gameObject; }
	}

	/// <summary>
	/// The nearest UIRect above this one. A parent object without one gets a blank widget, as the
	/// prefab's parent widget would be.
	/// </summary>
	public UIRect parent
	{
		get
		{
			Transform up = transform.parent;
			if (up == null)
			{
				return null;
			}
			UIRect rect = NGUITools.FindInParents<UIRect>(up);
			return rect != null ? rect : up.gameObject.AddComponent<UIWidget>();
		}
	}
}

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Center,
	}

	Color m_Color = Color.white;
	int m_Width = 100;
	int m_Height = 100;

	public bool autoResizeBoxCollider;

	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	/// <summary>
	/// The widget's colour, when it is not white, as the screen lists it (alpha aside).
	/// </summary>
	internal string Tint()
	{
		Color opaque = m_Color;
		opaque.a = 1f;
		return opaque == Color.white ? "" : " | color " + opaque;
	}

	public override float alpha
	{
		get { return m_Color.a; }
		set { m_Color.a = Mathf.Clamp01(value); }
	}

	public virtual int width
	{
		get { return m_Width; }
		set { m_Width = Mathf.Max(2, value); }
	}

	public virtual int height
	{
		get { return m_Height; }
		set { m_Height = Mathf.Max(2, value); }
	}

	public Vector2 localSize
	{
		get { return new Vector2(width, height); }
	}
}

public class UILabel : UIWidget
{
	internal const int FontSize = 20;

	string m_Text = "";

	public string text
	{
		get { return m_Text; }
		set
		{
			m_Text = value ?? "";
			// Here the height follows the line count, 20 per line and at least 20; NGUI resizes a
			// label only when its overflow mode says so.
			height = Mathf.Max(FontSize, printedLines.Count * FontSize);
		}
	}

	public string processedText
	{
		get { return m_Text; }
	}

	public Vector2 printedSize
	{
		// Here the size is estimated at half the font size per character, so "Hi" and "there" on
		// two lines give 50 by 40; NGUI measures the font's glyphs.
		get
		{
			List<string> lines = printedLines;
			int longest = 0;
			for (int i = 0; i < lines.Count; i++)
			{
				longest = Math.Max(longest, lines[i].Length);
			}
			return new Vector2(longest * FontSize * 0.5f, lines.Count * FontSize);
		}
	}

	List<string> printedLines
	{
		get
		{
			List<string> lines = new List<string>();
			if (m_Text.Length == 0)
			{
				return lines;
			}
			lines.AddRange(NGUIText.StripSymbols(m_Text).Split('\n'));
			return lines;
		}
	}

	internal override string Describe()
	{
		return "label \"" + m_Text.Replace("\n", "\\n") + "\"" + Tint();
	}
}

public class UISprite : UIWidget
{
	public string spriteName;

	public bool isValid
	{
		// Here any non-empty name counts; NGUI also needs the atlas to hold that sprite.
		get { return !string.IsNullOrEmpty(spriteName); }
	}

	/// <summary>
	/// Here only the position is rounded; NGUI also sizes the sprite to its pixel size in the
	/// atlas.
	/// </summary>
	public void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
	}

	internal override string Describe()
	{
		return "sprite " + (spriteName ?? "") + Tint();
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}

public class UIPanel : UIRect
{
	float m_Alpha = 1f;

	public int depth;
	public Vector4 baseClipRegion;

	public override float alpha
	{
		get { return m_Alpha; }
		set { m_Alpha = Mathf.Clamp01(value); }
	}

	public float width
	{
		get { return baseClipRegion.z > 0f ? baseClipRegion.z : Screen.width; }
	}
}

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	void OnEnable()
	{
		if (!list.Contains(this))
		{
			list.Add(this);
		}
	}

	void OnDisable()
	{
		list.Remove(this);
	}
}

/// <summary>
/// Nothing is moved here; NGUI's anchor keeps its object at the chosen side of the container.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		TopRight,
		Right,
		BottomRight,
		Center,
	}

	public Side side = Side.Center;
	public GameObject container;
	public Vector2 pixelOffset = Vector2.zero;
}

public static class NGUIText
{
	static readonly string[] s_PlainSymbols = { "[-]", "[b]", "[/b]", "[i]", "[/i]", "[u]", "[/u]", "[s]", "[/s]", "[c]", "[/c]", "[sub]", "[/sub]", "[sup]", "[/sup]", "[/url]" };

	public static bool ParseSymbol(string text, ref int index)
	{
		int length = SymbolLength(text, index);
		if (length == 0)
		{
			return false;
		}
		index += length;
		return true;
	}

	internal static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return "";
		}
		StringBuilder sb = new StringBuilder(text.Length);
		int i = 0;
		while (i < text.Length)
		{
			int length = SymbolLength(text, i);
			if (length > 0)
			{
				i += length;
			}
			else
			{
				sb.Append(text[i]);
				i++;
			}
		}
		return sb.ToString();
	}

	static int SymbolLength(string text, int index)
	{
		if (text == null || index < 0 || index >= text.Length || text[index] != '[')
		{
			return 0;
		}
		for (int i = 0; i < s_PlainSymbols.Length; i++)
		{
			string symbol = s_PlainSymbols[i];
			if (string.Compare(text, index, symbol, 0, symbol.Length, StringComparison.OrdinalIgnoreCase) == 0)
			{
				return symbol.Length;
			}
		}
		if (string.Compare(text, index, "[url=", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
		{
			int close = text.IndexOf(']', index);
			return close < 0 ? 0 : close - index + 1;
		}
		if (index + 8 <= text.Length && text[index + 7] == ']' && IsHex(text, index + 1, 6))
		{
			return 8;
		}
		if (index + 10 <= text.Length && text[index + 9] == ']' && IsHex(text, index + 1, 8))
		{
			return 10;
		}
		if (index + 4 <= text.Length && text[index + 3] == ']' && IsHex(text, index + 1, 2))
		{
			return 4;
		}
		return 0;
	}

	static bool IsHex(string text, int start, int count)
	{
		for (int i = start; i < start + count; i++)
		{
			if (!Uri.IsHexDigit(text[i]))
			{
				return false;
			}
		}
		return true;
	}
}

public static class RealTime
{
	public static float time
	{
		get { return Time.realtimeSinceStartup; }
	}
}

public static class Localization
{
	public static string Get(string key)
	{
		return I2.Loc.ScriptLocalization.Get(key);
	}
}
