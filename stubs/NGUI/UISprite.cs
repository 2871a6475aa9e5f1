// Stands in for NGUI's UIBasicSprite, UISprite, UITexture and UIAtlas: they hold sprite name, atlas, fill and
// texture; nothing is drawn (missing art stays a blank placeholder).
using System.Collections.Generic;
using UnityEngine;

public abstract partial class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected bool mInvert = false;

	public bool fillCenter = true;

	public Type type { get { return mType; } set { mType = value; } }
	public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	public bool invert { get { return mInvert; } set { mInvert = value; } }
}

public partial class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName = "";
	UIAtlas mAtlas;

	/// <summary>Visible part of the sprite (x0, y0, x1, y1 in 0..1).</summary>
	public Vector4 totalRange = new Vector4(0f, 0f, 1f, 1f);
	/// <summary>Part of the sprite's UV drawn (x0, y0, x1, y1 in 0..1).</summary>
	public Vector4 uvRect = new Vector4(0f, 0f, 1f, 1f);
	/// <summary>Drawn mirrored horizontally.</summary>
	public bool flip;
	public bool grayscale;
	public bool mHasSetDirty;
	/// <summary>Masked (round) drawing of a head icon.</summary>
	public bool isMask;
	/// <summary>Drawn with a non-linear (curved) fill.</summary>
	public bool Nonlinear;
	/// <summary>The sprite is cleared (drawn blank).</summary>
	public bool spriteClear;
	/// <summary>Folding of the sprite name into an atlas name is always applied.</summary>
	public bool AllwayAceptFoldProcess;

	public bool isGray { get { return grayscale; } set { grayscale = value; } }
	public bool enableGray { get { return grayscale; } set { grayscale = value; } }
	public bool grey { get { return grayscale; } set { grayscale = value; } }
	public bool isBlackWhite { get { return grayscale; } set { grayscale = value; } }
	/// <summary>The sprite shown in the normal state; set by image buttons.</summary>
	public string normalSprite { get { return spriteName; } set { spriteName = value; } }
	public bool visible { get { return enabled && isVisible; } set { isVisible = value; } }

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; MarkAsChanged(); }
	}

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public UIAtlas Atlas { get { return atlas; } set { atlas = value; } }

	public void setSprite(string name) { spriteName = name; }

	public void MakePixelPerfect() { }
}

public partial class UITexture : UIBasicSprite
{
	Texture mTexture;
	Shader mShader;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	UITexture mRightCopy;
	/// <summary>The mirrored copy drawing the right half, when there is one.</summary>
	public UITexture m_rightCopy { get { return mRightCopy; } set { mRightCopy = value; } }

	public override Texture mainTexture { get { return mTexture; } set { mTexture = value; MarkAsChanged(); } }
	public Shader shader { get { return mShader; } set { mShader = value; } }

	public void MakePixelPerfect() { }
}

/// <summary>Stands in for NGUI's UIDrawCall; no draw calls are made, so widgets report none.</summary>
public partial class UIDrawCall : MonoBehaviour
{
	public Material dynamicMaterial { get; set; }
	public Material baseMaterial { get; set; }
	public int renderQueue { get; set; }
}

/// <summary>Stands in for NGUI's UIAtlas: the names of the sprites it holds.</summary>
public partial class UIAtlas : MonoBehaviour
{
	List<string> mSprites = new List<string>();
	public Material spriteMaterial { get; set; }
	public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }
	public UIAtlas replacement { get; set; }

	public List<string> spriteNames { get { return mSprites; } }

	/// <summary>The named sprite when the atlas holds it, else null; placeholder sprites have no size.</summary>
	public UISpriteData GetSprite(string name) { return mSprites.Contains(name) ? new UISpriteData { name = name } : null; }

	public BetterList<string> GetListOfSprites()
	{
		var list = new BetterList<string>();
		foreach (string s in mSprites) list.Add(s);
		return list;
	}

	public BetterList<string> GetListOfSprites(string match)
	{
		var list = new BetterList<string>();
		foreach (string s in mSprites) if (string.IsNullOrEmpty(match) || s.ToLower().Contains(match.ToLower())) list.Add(s);
		return list;
	}
}

/// <summary>Stands in for NGUI's UISpriteData: one sprite of an atlas and its size.</summary>
public class UISpriteData
{
	public string name;
	public int width;
	public int height;
}
