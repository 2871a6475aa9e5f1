/*
 * Grid cell for one PetData. SetPetInfo stores the data, sets the icon and the star-based level
 * frame, and hides the effect sprite, which SelectPet later shows or hides; SelectFightPet has an
 * empty body.
 */
using UnityEngine;



public class PetGridItem : GridItem
{
    public UISprite PetIcon;
    public UISprite m_farmLevelSpr;
    public UISprite m_effect;
    public PetData  m_PetData;

    public void SetPetInfo(PetData petData)
    {
        m_PetData = petData;
        GHelper.setSprite(PetIcon, petData.m_icon);
        GHelper.setSprite(m_farmLevelSpr, Formatter.ReflectLevelBoxSpr(petData.m_starNum, false));
        m_effect.gameObject.SetActive(false);
    }

    public void SelectPet(bool isReady)
    {
        m_effect.gameObject.SetActive(isReady);
    }

    public void SelectFightPet(bool isSelect)
    {
    }
}
