/*
 * A tower node that shows its sky node's title, a win panel and a first-clear reward button.
 * Setting skyNode updates the title, the tween's final state and the effect, and a null node
 * clears the effect. The award button is shown when the node's inited value is not below SkyPath's
 * highestRewarded, and it is hidden while the win panel is visible.
 */
using UnityEngine;
using ElviTix;

public class TowerNodeStone : TowerNode {
	public UILabel mTitle;
	public Transform m_Win;//胜利界面
	public ButtonAgent awardButton;//首通奖励按钮
	SkyPath.SkyNode mSkyNode;
	public override SkyPath.SkyNode skyNode {
		get{ return mSkyNode;}
		set { 
			mSkyNode = value;
			if (mSkyNode != null) {

				if (mTitle) {
					mTitle.text = string.Format (Strings.LookUpDictionary (240239), mSkyNode.id);
				}
				if (mTween) {
					 mTween.SetTargetFinalStat(null, TweenCtrl.PlayMode.forward);					
				}
				
				UpdateEffect (mSkyNode.data.effID);
			}else{
				//效果交给上一级菜单,新手节点开启的时候需要出现
				UpdateEffect (-1);
			}
			awardButton.MyClick = Reward_Click;
			// The button is shown only when a sky node is set and its inited value is at least
			// highestRewarded. A null node hides it.
			awardButton.gameObject.SetActive(mSkyNode != null && !(mSkyNode.inited < SkyPath.instance.highestRewarded));
		}
	}
	
	TweenCtrl mTween;
	public void SetWinVisible(bool v, bool anim){
		if (!m_Win)  return;
		m_Win.gameObject.SetActive(v);
		if (v) {
			if(anim){
				if(!mTween)
					mTween = m_Win.GetComponent<TweenCtrl>();
				if(mTween)
					mTween.PlayForward();
				// Playing the win panel also starts every animation controller, because a null
				// rule matches all of them.
				EnableController(null);
			}
		}
		awardButton.gameObject.SetActive(!v && ( mSkyNode != null && !(mSkyNode.inited<SkyPath.instance.highestRewarded)));
	}
	
	void Reward_Click(GameObject obj){
		towerWindow.ShowRewards(mSkyNode);
	}

	public void UpdateFirstReward(){
		awardButton.gameObject.SetActive( skyNode != null && !(skyNode.inited < SkyPath.instance.highestRewarded));
	}

}
