/*
 * Fills one hero's settlement card. heroId, heroLv and heroCurExp must be set before Start runs,
 * because Start draws the icon, quality frame, stars, level and pre-battle experience bar from
 * them. showHeroExpAnimation later hands heroExp to the UILvUp widget to animate the gain.
 */
using UnityEngine;
using ElviTix.TableUtility;

public class StatementHero : MonoBehaviour {
	
	public int heroId;
	public int heroExp;
	
	public UILabel lvLb;
	public UISprite iconSp;
	public UISprite qualitySp;
	public UISprite supportSp;
	public CenterChildren star;
	public UISlider expSd;
	public UILabel expLb;
	public UILvUp lvUp;
	
	private LevelUp levelUpTable;
	public int heroLv;
	public int heroCurExp;
	
	// Use this for initialization
	void Start () {
		ActorData actorData = HeroManager.GetInstance().GetFightHero(heroId);
		
		GHelper.setSprite(iconSp, actorData.heroIconStr);
		GHelper.setSprite(qualitySp,Formatter.ReflectLevelBoxSpr(actorData.starNum,true));
		showStar(actorData.starNum);
		
		levelUpTable = (LevelUp)TableManager.GetInstance().GetDataByKey(typeof(LevelUp), heroLv);
		lvLb.text = string.Format ("Lv.{0}", heroLv);
		// A nextExp of zero or less shows a full bar; otherwise, for example, 50 of 200 gives
		// 0.25.
		expSd.sliderValue = levelUpTable.nextExp <= 0 ? 1 : 1f * heroCurExp / levelUpTable.nextExp;
		expLb.text = "+0";
		this.supportSp.gameObject.SetActive(HeroManager.GetInstance().IsSupportHero(actorData.heroType));
	}
	
	public void showHeroExpAnimation(UILvUp.OnFinish onFinish) {
		this.lvUp.exp = heroExp;
		this.lvUp.curExp = heroCurExp;
		this.lvUp.curLv = heroLv;
		AudioSystem.GetInstance().play(162);
		this.lvUp.start(true, onFinish);
	}
	
	private void showStar(int num) {
		// Hides star children from index num up to 4: 3 stars hides children 3 and 4, while 5 or
		// more hides none.
		for (int i=num;i<5;i++) {
			this.star.transform.GetChild(i).gameObject.SetActive(false);
		}
		this.star.reposition = true;
	}
}
