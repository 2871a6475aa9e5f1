/*
 * Displays one draw reward as a card. Assigning Result stores the reward and, by its type, builds
 * either a bag item or a hero actor through one of the SetInfo overloads. Those overloads fill the
 * name label, icon, level frame, level label and fragment icon. The item and actor they leave
 * behind are what the rarity, quality flags and alias properties read, so those reflect the last
 * assignment. TextColor picks the name color from the actor's quality when an actor is set,
 * otherwise from the item's. Clicking the card asks a CycleGrid on its parent to bring the card's
 * panel to the front.
 */
using System;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using UnityEngine;


public class DrawCard:MonoBehaviour {

	public UISprite m_Icon;
    public UISprite m_LvCover;
    public UILabel m_ItemName;
    public UILabel m_LvNum;
    public UISprite m_FragIcon;

    /// <summary>
    /// The reward last given to Result; itemData and actor below are derived from it by the setter
    /// and SetInfo.
    /// </summary>
    private DrawRewardItem item;
    private BagData.Item itemData;
    private ActorData actor;


    /// <summary>
    /// True only for hero rewards; with no reward assigned it is false.
    /// </summary>
    public bool isAdvancedR
    {
        get
        {
            if (item == null)
            {
                return false;
            }
            if (item.type == (int)DrawRewardType.hero)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Hero rewards always count. Any other reward counts when its built item has quality 5 or
    /// more, e.g. quality 5 gives true and quality 4 gives false.
    /// </summary>
    public bool isSuperR
    {
        get
        {
            if (item == null)
            {
                return false;
            }

            if (item.type == (int)DrawRewardType.hero)
            {
                return true;
            }
            return (itemData != null) && (itemData.iteminfo.quality >= 5);
        }
    }

    public BagData.Item ItemData
    {
        get
        {
            return itemData;
        }
    }

    public ActorData HeroData
    {
        get
        {
            return actor;
        }
    }

    /// <summary>
    /// Item and unknown_equip rewards first return the built item's quality when one exists.
    /// Otherwise the switch applies: item or equip give the item quality or 0, hero gives
    /// actor._stc or 0. Every other type, including unknown_equip without a built item, gives 0.
    /// </summary>
    public int Rarity
    {
        get
        {
            if (item == null)
            {
                return 0;
            }
            if (item.type == (int)DrawRewardType.item || item.type == (int)DrawRewardType.unknown_equip)
            {
                if (null != itemData)
                {
                    return itemData.iteminfo.quality;
                }
            }
            switch ((DrawRewardType)item.type)
            {
                case  DrawRewardType.item :
                case  DrawRewardType.equip:
                    if (null != itemData)
                    {
                        return itemData.iteminfo.quality;
                    }
                    return 0;
                case  DrawRewardType.hero :
                    if (actor != null)
                    {
                        return actor._stc;
                    }
                    return 0;
                default :
                    return 0;
            }
        }
    }

    // The card's reward, item and hero under the names callers use.
    public DrawRewardItem RewardData { get { return Result; } set { Result = value; } }
    public DrawRewardItem m_rewardItem { get { return Result; } set { Result = value; } }
    public BagData.Item m_BagItem { get { return itemData; } }
    public BagData.Item GetUnLockedItem { get { return itemData; } }
    public ActorData m_HeroData { get { return actor; } }
    public ActorData GetUnLockedHero { get { return actor; } }
    public bool m_isSpecialHeros { get { return isSuperR; } }

    public DrawRewardItem Result
    {
        get
        {
            return item;
        }
        set
        {
            item = value;
            // The setter reads item.type straight away, so it expects a non-null reward.
            switch ((DrawRewardType)item.type)
            {
                case DrawRewardType.item:
                    actor = null;
                    if (item.type_itemIsSet)
                    {
                        SetInfo(item.type_item);
                    }
                    else
                    {
                        // Only the label changes here; itemData and the sprites keep whatever the
                        // previous assignment left.
                        m_ItemName.text = "NoItemInfo";
                    }
                    break;
                case DrawRewardType.equip:
                    actor = null;
                    if (item.type_equipIsSet)
                    {
                        SetInfo(item.equip);
                    }
                    else
                    {
                        m_ItemName.text = "NoEquipInfo";
                    }
                    break;
                case DrawRewardType.hero:
                    if (item.heroIsSet)
                    {
                        // A hero reward that carries an item (for example when the hero is already
                        // owned) is shown as that item. actor is the owned hero, which the
                        // special card shows before its fragment notice.
                        if (item.hero.itemIsSet)
                        {
                            // Because actor is set before SetInfo runs, TextColor colors the
                            // item's name by this hero's quality whenever an actor is returned.
                            actor = HeroManager.GetInstance().GetUnlockedActor(item.hero.id);
                            SetInfo(item.hero.item);
                            break;
                        }
                        else if (item.hero.typeIsSet)
                        {
                            actor = HeroManager.GetInstance().GetUnlockedActor(item.hero.id);
                            SetInfo(item.hero.hero);
                            break;
                        }
                    }                    
                    // Reached when hero data is missing or carries neither an item nor a hero;
                    // actor and itemData keep their previous values.
                    m_ItemName.text = "NoHeroInfo";
                    break;
                default:
                    // Clearing both makes Rarity return 0 and isSuperR return false for
                    // unrecognized types.
                    actor = null;
                    itemData = null;
                    break;
            }
        }
    }


    /// <summary>
    /// When NewObject yields no item, only the fragment icon is hidden and the labels and sprites
    /// stay as they were.
    /// </summary>
    void SetInfo(ItemInfo itemInfo)
    {
        itemData = BagData.Item.NewObject(itemInfo);
        if (itemData == null)
        {
            if (m_FragIcon)
            {
                m_FragIcon.gameObject.SetActive(false);
            }
            return;
        }
        if (m_ItemName)
        {
            // A stack shows its count after the name, e.g. a name "Gem" with Count 3 becomes
            // "[color]Gemx3[-]"; a single item shows the name alone.
            if (itemData.Count > 1)
            {
                m_ItemName.text = string.Format("[{0}]{1}x{2}[-]", TextColor(), itemData.Name, itemData.Count);
            }
            else
            {
                m_ItemName.text = string.Format("[{0}]{1}[-]", TextColor(), itemData.Name);
            }
        }
        GHelper.setSprite(m_Icon, itemData.iteminfo.icon);
        GHelper.setSprite(m_LvCover, Formatter.ReflectItemBoxSpr(itemData));
        if (m_LvNum)
        {
            // Plain items show no level label.
            m_LvNum.gameObject.SetActive(false);
        }

		if (m_FragIcon) {
			// The fragment icon is shown only for item types 2 or 3.
			m_FragIcon.gameObject.SetActive (itemData.iteminfo.type == 2 || itemData.iteminfo.type == 3);
		}
    }

    /// <summary>
    /// The fragment icon is hidden before the item is built, so it stays off even when NewObject
    /// yields nothing.
    /// </summary>
    void SetInfo(EquipmentInfo next)
    {
        if (m_FragIcon)
        {
            m_FragIcon.gameObject.SetActive(false);
        }

        itemData = BagData.Item.NewObject(next);
        if (itemData == null)
        {
            return;
        }
        if (m_ItemName)
        {
            m_ItemName.text = string.Format("[{0}]{1}[-]",
                TextColor(), itemData.Name);
        }

        GHelper.setSprite(m_Icon, itemData.iteminfo.icon);
        GHelper.setSprite(m_LvCover,
            Formatter.ReflectItemBoxSpr(itemData));
        if (m_LvNum)
        {
            // Shows the equipment's level, e.g. level 12 gives "Lv12".
            m_LvNum.text = "Lv"+itemData.equipment.level;
            m_LvNum.gameObject.SetActive(true);
        }
    }

    void SetInfo(HeroInfo next)
    {
        if (m_FragIcon)
        {
            m_FragIcon.gameObject.SetActive(false);
        }

        HeroStruct data = new HeroStruct(next.id);
        // Clearing itemData makes Rarity and TextColor rely on the new actor.
        itemData = null;
        actor = new ActorData(next.id,next.star,next.level);
        if (m_ItemName)
        {
            m_ItemName.text = string.Format("[{0}]{1}[-]",
                TextColor(), actor.Name);
        }
        GHelper.setSprite(m_Icon, actor.BasicData.icon);
        // The frame comes from the star value in the HeroStruct looked up by id, not from
        // next.star.
        GHelper.setSprite(m_LvCover,
            Formatter.ReflectLevelBoxSpr(data.heroInfo.star, true));
        if (m_LvNum)
        {
            // The label shows the actor's star value, e.g. Star 3 gives "Lv3".
            m_LvNum.text = "Lv"+actor.Star.ToString();
            m_LvNum.gameObject.SetActive(true);
        }
    }

    void OnClick()
    {
        CycleGrid grid = transform.parent.GetComponent<CycleGrid>();
        if (grid)
        {
            grid.FrontItem(GetComponent<UIPanel>());
        }
    }

    /// <summary>
    /// Returns a six-digit hex code used inside NGUI's [rrggbb]...[-] color tags. An actor maps
    /// qualities 1 to 5 to their own codes, and an item maps only qualities 4, 5 and 6. Every other
    /// case, including having neither, falls back to a default code.
    /// </summary>
    string TextColor()
    {
        if (actor != null)
        {
            switch (actor.BasicData.quality)
            {
                case 1:
                    return "ffffff";
                case 2:
                    return "32e9ff";
                case 3:
                    return "feeb4d";
                case 4:
                    return "fc7a12";
                case 5:
                    return "f3586e";
                default:
                    return "ffffff";
            }
        }
        else
        {
            if (itemData != null)
            {
                switch (itemData.iteminfo.quality)
                {
                    case 4:
                        return "fa791a";
                    case 5:
                        return "ff0000";
                    case 6:
                        return "30dd9d";
                    default:
                        return "f0f0f0";
                }
            }
        }
        return "f0f0f0";
    }
}
