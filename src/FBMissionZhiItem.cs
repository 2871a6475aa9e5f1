/*
 * Shows one dungeon node whose id is parsed from the parent object's name, with boss lock, open
 * and star widgets driven by the dungeon's pass value in FBData. Start looks up the
 * DungeonSchedule row, hooks the open icon's click and draws the state. showStartEffect compares
 * the saved pass value with the current one, plays a star-gain animation and returns how long it
 * lasts. Clicking the open icon asks the "FightFBWindow" window to show this dungeon.
 */
using UnityEngine;
using com.elvitix.mo.message;
using com.game.Public.Message;
using com.game.CStruct;
using ElviTix.TableUtility;
using System.Collections;

public class FBMissionZhiItem : MonoBehaviour
{
	public int FBId;
	public int state;
    public GameObject bossPass;
    public GameObject bossOpenIcon;
    public GameObject bossLockIcon;
	public UISprite[] star = new UISprite[3];
    public UISprite starBack;

    public int effectRenderQueue = 3029;

	DungeonSchedule theDungeonData;
	
	void Start()
	{
		FBData fb = DataManager.Instance.fbData;
		FBId = int.Parse(transform.parent.name);
		
		// Looked up once here; showStartEffect reads nTipsType from it, so Start has to run before
		// that call.
		theDungeonData = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), FBId) as DungeonSchedule;
		
		initWidget();
		
		int newval = fb.copyInfo(FBId).nPass;
		
		if(newval == 1)
		{
			EffectManager.Instance.play(1179, null, gameObject);
		}
		
		showState(newval);
	}
	
	void initWidget()
	{
        UIEventListener.Get(bossOpenIcon.gameObject).onClick += onFBClicked;
	}
	
	private void showState(int newState)
	{
        showBossState(newState);
	}

    /// <summary>
    /// The pass value is cast to FBData.FBState. The widgets are switched on cumulatively, so each
    /// star case enables every lower star, and nothing is ever switched off here.
    /// </summary>
    private void showBossState(int newState)
    {
        bossPass.SetActive(true);
        switch ((FBData.FBState)newState)
        {
            case FBData.FBState.Lock:
                bossLockIcon.SetActive(true);
                break;
            case FBData.FBState.Unlock:
                bossOpenIcon.SetActive(true);
                break;
            case FBData.FBState.Star0:
                bossOpenIcon.SetActive(true);
                break;
            case FBData.FBState.Star1:
                bossOpenIcon.SetActive(true);
                starBack.gameObject.SetActive(true);
                star[0].gameObject.SetActive(true);
                break;
            case FBData.FBState.Star2:
                bossOpenIcon.SetActive(true);
                starBack.gameObject.SetActive(true);
                star[0].gameObject.SetActive(true);
                star[1].gameObject.SetActive(true);
                break;
            case FBData.FBState.Star3:
                bossOpenIcon.SetActive(true);
                starBack.gameObject.SetActive(true);
                star[0].gameObject.SetActive(true);
                star[1].gameObject.SetActive(true);
                star[2].gameObject.SetActive(true);
                break;
        }
    }
	
	/// <summary>
	/// Returns the star animation length in seconds, 0.5 per new star, or 0 when nothing plays.
	/// </summary>
	public float showStartEffect()
	{
		if(FBId == 0)
			return 0;
		
		FBData fb = DataManager.Instance.fbData;
        if (theDungeonData.nTipsType == 102)
        {
            showState(fb.copyInfo(FBId).nPass);
            return 0;
        }

		CopyInfo tempInfo = fb.savedInfo;
		
		// The star count is the pass value minus 2. The old count is floored at 0 and the new
		// count is capped at 3. For example, a saved 3 and a current 5 give 1 and 3, so stars 1
		// and 2 animate and 1.0 is returned.
		int curStarCnt = tempInfo.nPass-2;
		if(curStarCnt<0) curStarCnt = 0;
		
		int newStarCnt = fb.copyInfo(tempInfo.ullCopyId).nPass-2;
		if(newStarCnt>3) newStarCnt = 3;
		
		if(newStarCnt <= curStarCnt)
			return 0;
        starBack.gameObject.SetActive(true);
		// 播放升星动画
		StartCoroutine(starAnimation(curStarCnt, newStarCnt));
		
		// 重置
		tempInfo.ullCopyId=0;
		
		return (newStarCnt-curStarCnt) * 0.5f;
	}
	
	IEnumerator starAnimation(int curStarCnt, int newStarCnt)
	{
		// Each new star plays effect 1002 on its slot at effectRenderQueue and appears only after
		// the 0.5 s wait, which matches the time returned by showStartEffect.
		for (var i = curStarCnt; i < newStarCnt; i ++)
		{
            EffectManager.Instance.play(1002, null, star[i].gameObject, null, null, effectRenderQueue);
			
			yield return new WaitForSeconds(0.5f);
			
			star[i].gameObject.SetActive(true);
		}
	}
	
	/// 副本图标点击事件
	void onFBClicked(GameObject go)
	{
        FightFBWindow window = WindowManager.Instance.findWindow("FightFBWindow") as FightFBWindow;
        window.showFBInfo(FBId, this.transform);
	}
}
