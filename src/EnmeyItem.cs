/*
 * Sets a unit icon from the HeroModel row for monsterId and, for monsters only, opens their
 * details in FightFBViewWindow on click.
 */
using UnityEngine;
using ElviTix.TableUtility;

public class EnmeyItem : MonoBehaviour
{
    public bool monster;
    public int monsterId;
    public int descId;
    public int modelType;
    public UISprite iconSp;
    public UISprite selectedSp;
    
    void Start()
    {
        HeroModel heroM = TableManager.GetInstance().GetDataByKey(typeof(HeroModel), monsterId) as HeroModel;
		// modelType 1 uses headIcon; any other value uses icon.
		GHelper.setSprite(iconSp, modelType != 1 ? heroM.icon : heroM.headIcon);
        if (monster)
        {
            UIEventListener.Get(gameObject).onClick += onShowInfo;
        }
    }

    void onShowInfo(GameObject go)
    {
        FightFBViewWindow win = WindowManager.Manager.findWindow("FightFBViewWindow") as FightFBViewWindow;
        win.showMonsterInfo(monsterId, modelType);
    }
}
