/*
 * Lets the player turn a stack of fragment items into the item held in heroSoulItemID, choosing
 * how many units to make. OnRecievedMsg takes the fragment item ID as text, follows the item's
 * first resolver entry to a Compose row and, for hero composites only, to a HeroSoul row whose
 * soulPart is the fragments per unit. From then on soul, Reward and count drive every button. The
 * plus, minus, max and min buttons move count and redraw both labels, and OK sends the spent
 * fragments to the server. The two hold handlers and Update share isFirst so that a held button
 * keeps stepping.
 */
using UnityEngine;
using ElviTix.Common;
using ElviTix.CommonData;

public class FragExchangeWindow : WindowActor {
	
	public const string NAME = "HeroRedeem";
	
	public ButtonAgent confirmBtn;
	
	public ButtonAgent cancelBtn;
	
	public ButtonAgent  addBtn;
	
	public ButtonAgent  maxBtn;
	
	public ButtonAgent cutBtn;
	
	public ButtonAgent minBtn;
	
	public UILabel containNum;
	
	public UILabel afterExchangeNum;
	
	public ItemView exchangeItem;
	
	/// <summary>
	/// Fragment stack; OnRecievedMsg trims its count to the fragments that a whole number of units
	/// uses.
	/// </summary>
	private TaskReward reward;
	
	private TaskReward Reward;//Item에 표시될 보상으로 설정하여 Item에 표시.
	
	private ElviTix.TableUtility.HeroSoul soul;
	
	private int itemID;
	
	/// <summary>
	/// Units currently chosen; every label refresh shows the bag count minus count times soulPart.
	/// </summary>
	private int count=0;
	
	private int heroSoulItemID = 864;
	
	/// <summary>
	/// Shared by both hold handlers and Update. It is false while a button is held still, and true
	/// after a drag or any movement, which stops the repeated steps and the per-frame redraws.
	/// </summary>
	private bool isFirst = true;
	
	public FragExchangeWindow() {
	}
	
	public override string namef{
		get {
			return "HeroRedeem";
		}
	}
	
	protected override void Start() {
		base.Start();
		
		confirmBtn.onClick = OK_Click;
		
		cancelBtn.onClick = Cancel_Click;
		
		addBtn.onClick = AddBtn_Click;
		
		addBtn.onHold = OnHoldAddItem;
		
		maxBtn.onClick = MaxBtn_Click;
		
		cutBtn.onClick = CutBtn_Click;
		
		cutBtn.onHold = OnHoldCutItem;
		
		minBtn.onClick = MinBtn_Click;
	}
	
	protected override void OnRecievedMsg(string msg) {
		soul = null;
		
		// A message that does not parse, parses to 0, or leads to a missing or non-hero Compose
		// leaves soul null and ends at the invalid-compose message below.
		if (int.TryParse(msg, out itemID) == true && itemID != 0) {
			ElviTix.TableUtility.ItemBase item = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.ItemBase>(itemID);
			ElviTix.TableUtility.Compose newCompose;
			ElviTix.TableUtility.Compose compose = 
				item != null ? ElviTix.TableUtility
				.TableManager.GetInstance()
				.GetData<ElviTix.TableUtility.Compose>(item.resolver[0]) : null;
			if(compose != null)
			{
				newCompose = compose;
			}
			else
			{
				newCompose = null;
			}

			if (newCompose != null && newCompose.chipType == (int)GameDefines.CompositeType.hero) {
				soul = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.HeroSoul>(newCompose.targetItemID);
			}
		}
	
		if (soul == null) {
			MsgCenter.ShowMessageIgnoreSame((int)com.elvitix.mo.message.SubMsgType.SMT_InvalidCompose, new string[0]);
			return;
		}
	
		reward = TaskReward.NewReward(itemID, BagData.instance.CountItem(itemID));
	
		// Integer division gives the most whole units the bag allows, e.g. 25 fragments with
		// soulPart 10 gives 2; this is also the upper bound for count.
		Reward = TaskReward.NewReward(heroSoulItemID, reward.count/soul.soulPart);
	
		count = Reward.count;
	
		// With the example above, reward._count becomes 20 and the remaining label shows 25 - 20 =
		// 5.
		reward._count = Reward.count * soul.soulPart;
	
		exchangeItem.SetReward(Reward, false, true);
	
		containNum.text = count.ToString();
	
		afterExchangeNum.text = string.Format("{0}", BagData.instance.CountItem(itemID)-count*soul.soulPart);
	}
		
	private void Cancel_Click(GameObject go) {
		WindowActor.manager.RedirectToWindow(null, WindowActor.JumpType.forback, null);
	}
		
	private void OK_Click(GameObject go) {
		if (soul == null || reward == null || Reward == null) {
			return;
		}

		com.elvitix.mo.message.CSFragExcSoul packet = (com.elvitix.mo.message.CSFragExcSoul)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSFragExcSoul);
		// The server gets fragments spent, not units: count 2 with soulPart 10 sends 20.
		packet.exchangeNum = count*soul.soulPart;
		packet.hero = soul.itemID;
		MainToolkit.net.Request(packet, com.elvitix.mo.message.MessageID.SCFragExcSoul);
		
	}
	
	private void AddBtn_Click(GameObject go) {
		AddSoulItem();
	}
	
	private void MaxBtn_Click(GameObject go) {
		count = Reward.count;
			
		containNum.text = count.ToString();
			
		afterExchangeNum.text = string.Format("{0}",BagData.instance.CountItem(itemID)-count*soul.soulPart);
			
	}
	
	private void CutBtn_Click(GameObject go) {
		CutSoulItem();
	}
	
	private void MinBtn_Click(GameObject go) {
		count = 1;
		
		containNum.text = count.ToString();
		
		afterExchangeNum.text = string.Format("{0}", BagData.instance.CountItem(itemID)-count*soul.soulPart);
	}
	
	/// <summary>
	/// The first hold callback arrives with pressed set, which clears isFirst but returns. Each
	/// later still callback adds one. Any drag or a delta above 0.01 sets isFirst again, so
	/// stepping stops until the next press.
	/// </summary>
	private void OnHoldAddItem(GameObject go, Vector2 delta, bool pressed, bool dragged) {
		if (pressed) {
			isFirst = false;
		}
		
		//拖动正在进行,恢复按住处理時刻
		if (dragged  || delta.magnitude > 0.01f) {
			isFirst = true;
		} else {
			if (isFirst || pressed || dragged){
				return;
			}
			
			AddSoulItem();
		}
	}
	
	/// <summary>
	/// Mirrors OnHoldAddItem and shares its isFirst flag, stepping down instead of up.
	/// </summary>
	private void OnHoldCutItem(GameObject go, Vector2 delta, bool pressed, bool dragged) {
		if (pressed) {
			isFirst = false;
		}
		
		//拖动正在进行,恢复按住处理時刻
		if (dragged || delta.magnitude > 0.01f) {
			isFirst = true;
		} else {
			if (isFirst || pressed || dragged) {
				return;
			}
			
			CutSoulItem();
		}
	}
	
	/// <summary>
	/// While a hold is active, both labels are recomputed every frame from a fresh CountItem call.
	/// </summary>
	void Update() {
		if (!isFirst) {
			containNum.text = count.ToString();
			
			afterExchangeNum.text = string.Format("{0}",BagData.instance.CountItem(itemID)-count*soul.soulPart);
		}
	}
	
	private void AddSoulItem() {
		// Caps at Reward.count: with Reward.count 2 and count 2, count stays 2.
		count = count + 1 <= Reward.count ? count + 1 : Reward.count;
		
		containNum.text = count.ToString();
		
		afterExchangeNum.text = string.Format("{0}",BagData.instance.CountItem(itemID)-count*soul.soulPart);
	}
		
	private void CutSoulItem() {
		// Floors at 1, so the minus button never takes the choice to zero.
		count = count - 1 >= 1 ? count - 1 : 1;
		
		containNum.text = count.ToString();
		
		afterExchangeNum.text = string.Format("{0}",BagData.instance.CountItem(itemID)-count*soul.soulPart);
	}
}
