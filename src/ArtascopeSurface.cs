/*
 * Holds one ring face's main sprite, optional second sprite and label, so the Artascope can change
 * atlas, sprite name and drawing depth as one unit. The first baseDepth write records the widgets'
 * starting depths, and later writes keep their spacing.
 */
using UnityEngine;

public class ArtascopeSurface : MonoBehaviour {
	public UISprite m_Sprite;

	private int _labelBaseDepth;            // 标题初始原来的深度
	private int _sprite2BaseDepth;          // 附加层初始深度
	private int _spriteBaseDepth;           // 主层初始深度
	public UISprite m_Sprite2;
	public UILabel m_Label;
	private bool _init = false;

	public int baseDepth
	{
		get
		{
			return m_Sprite ? m_Sprite.depth : 0;
		}
		set
		{
			Init();
			if(m_Sprite)
				m_Sprite.depth = value + _spriteBaseDepth;
			if(m_Sprite2)
				m_Sprite2.depth = value + _sprite2BaseDepth;
			if(m_Label)
				m_Label.depth = value + _labelBaseDepth;
		}
	}

	private void Init () 
	{
		if (!_init)
		{
			_init = true;
			if (m_Sprite)
				_spriteBaseDepth = m_Sprite.depth;
			if (m_Sprite2)
				_sprite2BaseDepth = m_Sprite2.depth;
			if (m_Label)
				_labelBaseDepth = m_Label.depth;

			// Offsets are relative to the lowest depth, and a missing widget counts as 0. For
			// example, depths 5, 7 and 8 become offsets 0, 2 and 3, so baseDepth 11 gives 11, 13
			// and 14.
			int baseDepth = Mathf.Min(new int[] { _spriteBaseDepth, _sprite2BaseDepth, _labelBaseDepth });
			_spriteBaseDepth -= baseDepth;
			_sprite2BaseDepth -= baseDepth;
			_labelBaseDepth -= baseDepth;

		}
	}

	public UIAtlas atlas
	{
		get
		{
			return m_Sprite ? m_Sprite.atlas : null;
		}
		set
		{
			if (m_Sprite)
				m_Sprite.atlas = value;
		}
	}

    public string spriteName
    {
        get
        {
            return m_Sprite ? m_Sprite.spriteName : string.Empty;
		}
		set
		{
			if (m_Sprite)
				m_Sprite.spriteName = value;
		}
	}
	
    [ContextMenu("Find Widgets")]
	public void FindWidgets () {
        if (!m_Sprite)
        {
			m_Sprite = GetComponent<UISprite>();
        }
	}

}
