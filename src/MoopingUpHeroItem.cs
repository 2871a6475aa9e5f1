/*
 * Shows one hero's icon, grade frame and level. It also remembers the level it displayed, so a
 * later call can play an effect when the same ActorData object has gained levels.
 */
using UnityEngine;
using ElviTix;
using ElviTix.CsvData;
using ElviTix.TableUtility;

public class MoopingUpHeroItem : MonoBehaviour
{
    public UISprite mIconSp;
    public UISprite mQulitySp;
    public UILabel mLvLb;

    private int mCurLv;
    private ActorData mActorData;


    public void setActor(ActorData _actorData)
    {
        mActorData = _actorData;

        // A null actor hides all three widgets, and startLevelUpAnimation then does nothing.
        if (mActorData == null)
        {
            mIconSp.gameObject.SetActive(false);
            mQulitySp.gameObject.SetActive(false);
            mLvLb.gameObject.SetActive(false);
            return;
        }
        mIconSp.gameObject.SetActive(true);
        mQulitySp.gameObject.SetActive(true);
        mLvLb.gameObject.SetActive(true);
        GHelper.setSprite(mIconSp, mActorData.mOccu.m_IconAtlas);
        GHelper.setSprite(mQulitySp, Formatter.ReflectLevelBoxSpr(mActorData.grade));

        mLvLb.text = string.Format("Lv.{0}", mActorData.level);
        mCurLv = mActorData.level;
    }

    public void startLevelUpAnimation()
    {
        // Example: set at level 5, the actor reaches 7, so the effect plays, the label becomes
        // "Lv.7" and mCurLv becomes 7. A repeat call then returns early.
        if (mActorData == null || mActorData.level == mCurLv)
        {
            return;
        }
        EffectManager.mInstance.play(1337, null, gameObject, null);
        mLvLb.text = string.Format("Lv.{0}", mActorData.level);
        mCurLv = mActorData.level;
    }
}
