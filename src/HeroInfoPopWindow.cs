/*
 * Shows one hero's card in a popup window. ShowHeroInfo opens the window if it is not already
 * present, stores the hero in UIStat under the key "HeroInfoPop.HeroInfo" and sends that key as a
 * message. OnRecievedMsg looks the key up again and fills the widgets from the stored hero.
 */
using UnityEngine;
public class HeroInfoPopWindow : WindowActor
{
    public const string NAME = "HeroInfoPopWindow";
    public UISprite Hero_bg_unCapitalSp;//英雄框
    public UISprite LevelMemberSp;//星阶数
    public UISprite OccupationSp;//职业标志
    public UILabel HeroName;//英雄名字
    public UILabel m_HeroLevel;//英雄类型
    public UILabel m_HeroDesc;//英雄描述
    public override string Name
    {
        get
        {
            return NAME;
        }
    }
    public static void ShowHeroInfo(HeroStruct kHeroStruct, JumpType jt, WindowActor from, GameObject pSenderSourceObject) {
        HeroInfoPopWindow wind = WindowManager.Inst.GetWindow(NAME) as HeroInfoPopWindow;
        if (!wind)
        {
            WindowManager.Inst.JumpToWindow(NAME, jt, from, pSenderSourceObject);
        }
        string idStr = "HeroInfoPop." + "HeroInfo";
        // The hero is stored before the message is sent, because the receiver reads it back from
        // UIStat using the message text rather than taking it from the message itself.
        UIStat.Instance.SetValue<HeroStruct>(idStr, kHeroStruct);
        WindowManager.Inst.SendMessage(NAME, idStr);
    }

    protected override void OnRecievedMsg(string str)
    {
        object obj = UIStat.Instance.GetValueByName(str);
        // Any value other than a HeroStruct under the key leaves the widgets unchanged.
        if (obj is HeroStruct)
        {
            UpdateHeroInfo((HeroStruct)obj);
        }
    }

    private void UpdateHeroInfo(HeroStruct kHeroStruct) {
        // Each widget is optional, and unassigned ones are skipped; the label named m_HeroLevel
        // receives strQuality.
        if (Hero_bg_unCapitalSp)
        {
            GHelper.setSprite(Hero_bg_unCapitalSp, kHeroStruct.strBackGround);
        }
        if (LevelMemberSp)
        {
            GHelper.setSprite(LevelMemberSp, Formatter.ReflectLevelBoxSpr(kHeroStruct.StarLevel,true));
        }
        if (HeroName)
        {
            HeroName.text = kHeroStruct.strName;
        }
        if (m_HeroLevel)
        {
            m_HeroLevel.text = kHeroStruct.strQuality;
        }
        if (OccupationSp)
        {
            GHelper.setSprite(OccupationSp, kHeroStruct.strOccupation);
        }
        if (m_HeroDesc)
        {
            m_HeroDesc.text = kHeroStruct.strDescription;
        }
    }
}
