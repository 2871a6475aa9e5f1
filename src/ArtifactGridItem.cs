using UnityEngine;

using ElviTix.Common;

/// <summary>
/// Grid cell for one battle pet: icon, level text, level frame and selection highlight.
/// </summary>
public class ArtifactGridItem : GridItem
{
    public UISprite m_SprIcon;      //icon
    public UISprite m_SprLevBg;      //等级背景
    public UISprite m_SprSelBg;      //选中背景（也可能是下一级可用的底框）
    public UILabel m_LblLevel;   //等級
    public PetData m_PetData;
    public void SetPetInfo(PetData petData)
    {
        m_PetData = petData;
        // Declared before the lookup so the level text template can use this pet's lvl.
        UIParamsPool.Instance.Declare("Player_LV", m_PetData.lvl);
        m_LblLevel.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));
        GHelper.setSprite(m_SprIcon, petData.iconId);
        // Frame index is petQuality + 5 limited to 1..11; e.g. petQuality 3 gives 8, petQuality -10 gives 1.
        GHelper.setSprite(m_SprLevBg, Formatter.ReflectLevelBoxSpr(Mathf.Clamp(petData.petQuality + 5, 1, 11), true));
        m_SprSelBg.gameObject.SetActive(false);
    }

    public void SelectPet(bool isSel)
    {
        m_SprSelBg.gameObject.SetActive(isSel);
    }
}
