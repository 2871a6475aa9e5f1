/*
 * Shows one ghost skill slot in a grid. updateSkillItem takes the skill from the ghost's slot
 * mIdxInGhost or, for an extra skill, from the skill table by extraSkillId, then sets the icon,
 * level box and lock mark. A click records the slot index in the shared static selectedSkillIndex
 * and replaces anything under the ghost window's windows_Point with a new GhostSkills panel set up
 * from this item. Start looks up that window before clicks use it, and OnDestroy stops the effect
 * and clears the panel.
 */
using UnityEngine;
using System;
using ElviTix.TableUtility;
using System.Linq;

public class GhostSkillItem : GridItem
{
	public	static	int	selectedSkillIndex;
	public	UISprite	skillIcon;
	public	UISprite	levelBox;
	public	UISprite	lockMark;
	public	Transform	emptySlot;
	public	Transform	effectPoint;
	private	Effect	skillEffect = null;
	private	GhostWindow	ghostWindow;
	protected	GhostSkills	skillsPanel;
	public	UnityEngine.Object	skillsPrefab;
	public	GhostData.Ghost	ghost;
	[NonSerialized ]
	public	bool	isExtraSkill;
	[NonSerialized ]
	public	int	extraSkillId;
	// The item under the names callers use.
	public static int selectedIndex { get { return selectedSkillIndex; } set { selectedSkillIndex = value; } }
	public int explainID { get { return extraSkillId; } set { extraSkillId = value; } }
	public bool isExplaining { get { return isExtraSkill; } set { isExtraSkill = value; } }
	public GhostData.Ghost mGhost { get { return ghost; } set { ghost = value; } }
	public int mIdxInGhost;
	public static int idxInGhost { get { return selectedSkillIndex; } }

	void Start()
	{
		GhostWindow	window	=	WindowManager.Instance.findWindow("GhostWindow")		as		GhostWindow;

		if (window)
		{
			ghostWindow = window;
		}
	}

	public void	updateSkillItem()
	{
		// The effect is stopped and cleared so PlayerEffect, which plays only when the field is
		// null, can start it again after a refresh.
		if (skillEffect != null)
		{
			skillEffect.stop();
			skillEffect = null;
		}

		SpritePetSkill	skill	=	null;
		int	slotIndex	= mIdxInGhost;

		if (!isExtraSkill)
		{
			skill = ghost.getSkill(slotIndex);
			lockMark.gameObject.SetActive(false);
		}
		else
		{
			// An extra skill is unlocked only if its id appears in the player's comma-separated
			// mHotEquipSkill list.
			int[]	unlockedSkills	=	MainToolkit.StringToIntArray(PlayerManager.GetInstance().mHotEquipSkill, ',', true);

			skill = TableManager.GetInstance().GetData<SpritePetSkill>(extraSkillId);

			if (unlockedSkills.Contains(extraSkillId))
			{
				lockMark.gameObject.SetActive(false);
			}
			else
			{
				lockMark.gameObject.SetActive(true);
			}
		}

		// Plain assignment replaces the handler, so repeated updates never stack click handlers.
		GetComponent<ButtonAgent>().onClick	=	onSkillClick;

		if (skill == null)
		{
			skillIcon.gameObject.SetActive(false);
			emptySlot.gameObject.SetActive(true);

			// An empty slot still shows the level box for level 1.
			GHelper.setSprite(levelBox, Formatter.ReflectLevelBoxSpr(1, false));
		}
		else
		{
			emptySlot.gameObject.SetActive(false);
			skillIcon.gameObject.SetActive(true);

			GHelper.setSprite(skillIcon, skill.IconId);
			GHelper.setSprite(levelBox, Formatter.ReflectLevelBoxSpr(skill.SkillLevel, false));
		}
	}

	public void	PlayerEffect()
	{
		if (skillEffect == null)
		{
			skillEffect = EffectManager.Instance.play(1237, null, effectPoint.gameObject, null, null, 0);
		}
	}

	private float	getSkillCD(global::GhostData.Ghost	targetGhost)
	{
		// Column2 is a count of minutes turned into milliseconds; 5 gives 300000.
		int	cooldown	=	TableManager.GetInstance().GetData<ConstDefinition>(191).Column2 * 60000;

		return (DataManager.Instance.remote.Millisecond - targetGhost.refreshTime) / cooldown;
	}

	void	onSkillClick(GameObject	sender)
	{
		// This is static, so every item shares it and the last slot clicked wins.
		selectedSkillIndex = mIdxInGhost;

		if ((ghostWindow.windows_Point.childCount != 0))
		{
			GHelper.destroyChilds(ghostWindow.windows_Point);
		}

		GameObject	panel	=	ComponentToolkit.Instantiate(ghostWindow.windows_Point, "Skills", skillsPrefab);

		skillsPanel = panel.GetComponent<GhostSkills>();
		skillsPanel.mGhost = ghost;
		skillsPanel.mSkillPosition = selectedSkillIndex;
		skillsPanel.mSkillId = extraSkillId;
		skillsPanel.mIsOpenFromStore = isExtraSkill;
		skillsPanel.InitSkills();
	}

	void	OnDestroy()
	{
		ghost = null;

		if (skillEffect != null)
		{
			skillEffect.stop();
			skillEffect = null;
		}

		// The window may be null if Start did not find it.
		if (((ghostWindow != null)	&&	(ghostWindow.windows_Point.childCount != 0)))
		{
			GHelper.destroyChilds(ghostWindow.windows_Point);
		}
	}
}
