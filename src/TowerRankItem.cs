/*
 * A grid row for one ranked player. It shows a rank sprite for the top three or a number
 * otherwise, a VIP label when vip is nonzero, and the name, head icon, floor, time and level. The
 * player's own row takes the window's name color, and ClearData restores the color saved in
 * SetRanker when the row is cleared.
 */
using UnityEngine;
using ElviTix;

public class TowerRankItem : GridItem {
    public UILabel label_r;
    public UILabel label_name;
    public UISprite icon_bg;
    public UISprite icon_head;
    public UILabel label_f;
    public UILabel label_t;
    public UILabel label_lv;
	public UILabel label_vip;
	public UISprite icon_rank;
	
	RankManager.Ranker _ranker;
	Color name_color;
	public RankManager.Ranker ranker { get { return _ranker; } }

	public void SetRanker (int ranking, TowerChartsWindow window, RankManager.Ranker ranker)
	{
		_ranker = ranker;
		if (_ranker != null) {
			// Ranks 1 to 3 use the sprites GodList.1 to GodList.3; rank 4 and beyond show the
			// number label instead.
			if (ranking > 3) {
				icon_rank.gameObject.SetActive(false);
				label_r.gameObject.SetActive(true);
				label_r.text = ranking.ToString();
			} else {
				icon_rank.gameObject.SetActive(true);
				label_r.gameObject.SetActive(false);
				GHelper.setSprite(icon_rank, "GodList." + ranking);
			}
			if (_ranker.vip != 0) {
				label_vip.gameObject.SetActive(true);
                label_vip.text = _ranker.vip.ToString();
			}else{
				label_vip.gameObject.SetActive(false);
			}
			
			if (label_name) {
				// Saves the label's color before any recoloring so that ClearData can restore it.
				name_color = label_name.color;
				label_name.text = _ranker.name;
				if (window && window.myname && _ranker.isSelf) {
					label_name.color = window.myname.color;
				}
			}
			if (icon_head) {
				GHelper.setSprite(icon_head, _ranker.icon);
			}
			if (label_f) {
				label_f.text = _ranker.floor.ToString();
			}
			if (label_t) {
				// time is in milliseconds, like the window's own best time.
				label_t.text = Strings.FormatTime(_ranker.time/1000f);
			}
			if (label_lv) {
                // The level text is a dictionary template filled from the Player_LV parameter
                // declared just before it.
                UIParamsPool.instance.Declare("Player_LV", _ranker.level);
				label_lv.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));
			}
		}
	}

	public void ClearData () {
		if (label_name) {
			label_name.color = name_color;
		}
	}
}
