/*
 * Fills one hero entry's icon, frame, name and level label from the info assigned through hero or
 * set; the info must be assigned before Start, which reads it once.
 */
using com.elvitix.mo.message;
using UnityEngine;

public class HeroItem : MonoBehaviour
{
    public UISprite icon;
    public UISprite frame;
    public UILabel mName;
    public UILabel lv;
    private ChsHeroInfo mInfo;
    public ChsHeroInfo hero { set { mInfo = value; } }

	public ChsHeroInfo set
    {
        set{mInfo = value;}
    }
    void Start()
    {
		HeroStruct _hs = new HeroStruct(mInfo.model);
		GHelper.setSprite(icon, _hs.spriteName);
        GHelper.setSprite(frame, Formatter.ReflectLevelBoxSpr(mInfo.mWakeup, true));
		mName.text = _hs.name;
		lv.text = "Lv" + mInfo.level.ToString();
    }
}
