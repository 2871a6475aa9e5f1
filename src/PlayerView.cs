/*
 * Shows the player's head icon, name, level and experience, VIP level, energy, coins and diamonds
 * on labels, a sprite and sliders, and wires optional buttons to the store or the recharge window.
 * The first setter call captures each label's text from the scene as a template, in which
 * "{value}" (and "{maxValue}" for experience and energy) is replaced on every later update. Start
 * fills every field from the player manager and subscribes to its change events. Level and
 * experience changes wait for the next Update, and the energy countdown text is refreshed about
 * once per second.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.elvitix.mo.message;

public class PlayerView : AutoBindMono
{
    public UISprite icon;
    public UILabel name;
    public UILabel lvLabel;
    /// <summary>
    /// Template taken from the name label by TryInit; when it is null or empty, the raw name is
    /// shown instead.
    /// </summary>
    string m_NameFormat = string.Empty;

    /// <summary>
    /// TryInit runs first even though the icon has no template, so all templates are captured
    /// before any setter overwrites a label.
    /// </summary>
    public void SetPlayerHead(string iconName)
    {
        TryInit();

        if (icon){
            GHelper.setSprite(icon, iconName);
        }
    }

    /// <summary>
    /// Calls no TryInit because it touches only the sprite and no text template.
    /// </summary>
    public void SetHeadMask(bool bIsHeadMask)
    {
        if (icon){
			icon.isMask = bIsHeadMask;
		}
    }

    string m_LvFormat = null;
    public void SetPlayerName(string nameStr)
    {
        TryInit();

        if (name) {
            // With a label text of "Name: {value}" and nameStr "abc", the label shows "Name: abc".
            name.text = string.IsNullOrEmpty(m_NameFormat) ? nameStr : m_NameFormat.Replace("{value}", nameStr);
        }
    }

    public void SetPlayerLvAndExp(int lv, int exp)
    {
        TryInit();

        // The value from PlayerManager.UpgradeExp for this level fills {maxValue} and is the
        // divisor for the slider.
        int maxExp = PlayerManager.UpgradeExp(lv);

        if (lvLabel) {
            lvLabel.text = string.IsNullOrEmpty(m_LvFormat) ? lv.ToString() : m_LvFormat.Replace("{value}", lv.ToString());
        }

        if (expLabel) {
            if (string.IsNullOrEmpty(m_ExpFormat)) {
                expLabel.text =  exp.ToString();
            } else {
                string textExp = m_ExpFormat.Replace("{value}", exp.ToString());
                textExp = textExp.Replace("{maxValue}", maxExp.ToString());
                expLabel.text = textExp;
            }
        }

        if (expSlider) {
            // Clamp01 keeps the fill between 0 and 1, so exp 150 with maxExp 100 gives 1.5 and
            // shows a full bar.
            float percentage = Mathf.Clamp01(exp / (float)maxExp);
            expSlider.sliderValue = percentage;
        }
    }

    string m_VIPFormat = null;
    public void SetPlayerVIP(int level)
    {
        TryInit();

        if (vip) {
            vip.text = string.IsNullOrEmpty(m_VIPFormat) ? level.ToString() : m_VIPFormat.Replace("{value}", level.ToString());
        }
    }

    string m_EnergyFormat = null;
    public void SetPlayerEnergy(int energy)
    {
        TryInit();

        if (energyLabel) {
            if (string.IsNullOrEmpty(m_EnergyFormat)) {
                energyLabel.text =  energy.ToString();
            } else {
                string textEnergy = m_EnergyFormat.Replace("{value}", energy.ToString());
                // Energy's upper bound is the shared EnergyTick.StaticMaxValue, not an argument.
                textEnergy = textEnergy.Replace("{maxValue}", EnergyTick.StaticMaxValue.ToString());
                energyLabel.text = textEnergy;
            }
        }

        if (energySlider) {
            // For example, energy 30 with a maximum of 120 sets the slider to 0.25.
            float percentage = Mathf.Clamp01(energy / (float)EnergyTick.StaticMaxValue);
            energySlider.sliderValue = percentage;
        }
    }
    /// <summary>
    /// Shows EnergyTick.nextTime as mm:ss, or a fixed text once energy is at its maximum.
    /// </summary>
    public UILabel timer;

    string m_CoinFormat = null;
    public void SetPlayerCoin(int coin)
    {
        TryInit();

        if (coinLabel) {
            coinLabel.text = string.IsNullOrEmpty(m_CoinFormat) ? coin.ToString() : m_CoinFormat.Replace("{value}", coin.ToString());
        }
    }

    string m_DiamondFormat = null;
    public void SetPlayerDiamond(int diamond)
    {
        TryInit();

        if (diamondLabel) {
            diamondLabel.text = string.IsNullOrEmpty(m_DiamondFormat) ? diamond.ToString() : m_DiamondFormat.Replace("{value}", diamond.ToString());
        }
    }

    /// <summary>
    /// Reads each label's scene text once as its template and stores null for a missing label. It
    /// must run before any setter writes a label, or the first written value would become the
    /// template. m_Inited is set after the block, so later calls do nothing.
    /// </summary>
    private void TryInit()
    {
        if (!m_Inited) {

            m_NameFormat = !name ? null : name.text;
            m_EnergyFormat = !energyLabel ? null : energyLabel.text;
            m_LvFormat = !lvLabel ? null : lvLabel.text;
            m_VIPFormat = !vip ? null : vip.text;
            m_ExpFormat = !expLabel ? null : expLabel.text;
            m_DiamondFormat = !diamondLabel ? null : diamondLabel.text;
            m_CoinFormat = !coinLabel ? null : coinLabel.text;
        }

        m_Inited = true;
    }

    // Use this for initialization
    void Start()
    {
        PlayerManager pm = PlayerManager.GetInstance();

        // The manager's wider numeric fields are narrowed with int casts for display.
        SetPlayerName(pm.StrName);
        SetPlayerHead(pm.StrIcon);
        SetPlayerVIP(pm.nVipLv);
        SetPlayerLvAndExp((int)pm.i64Lv, (int)pm.nExp);
        SetPlayerEnergy((int)pm.i64Energy);
        SetPlayerCoin((int)pm.nGold);
        SetPlayerDiamond((int)pm.nMGameCoin);


        if (timer && timer.gameObject.activeSelf) {
            float number = EnergyTick.nextTime;
            // Seconds are split into minutes and seconds: 125.7 gives 125.7/60 = 2 and 125.7 % 60
            // = 5.7, truncated to 5, shown as "02:05".
            timer.text = string.Format("{0:00}:{1:00}", (int)(number / 60), (int)(number % 60));
            // At or above maximum energy, a fixed text replaces the countdown.
            if ((int)PlayerManager.GetInstance().i64Energy >= EnergyTick.StaticMaxValue) {
                timer.text = "已满值";
            }
        }

        // Paired with the Remove in OnDestroy, so the manager stops calling this view after it is
        // destroyed.
        PlayerManager.GetInstance().eventor.Add(OnPlayerChanged);

        // Each button is optional, and only buttons assigned in the scene get a click handler.
        if (moreEnergyBtn) {
            moreEnergyBtn.onClick = MoreEnergy_Click;
        }

        if (moreCoinBtn) {
            moreCoinBtn.onClick = MoreCoin_Click;
        }

        if (moreDiamondBtn) {
            moreDiamondBtn.onClick = MoreDiamond_Click;
        }
    }
    public ButtonAgent moreEnergyBtn;
    public UILabel coinLabel;
    public UISlider expSlider;
    public UILabel expLabel;
    string m_ExpFormat;
    public UILabel vip;
    public UILabel energyLabel;
    public UILabel diamondLabel;
    public ButtonAgent moreDiamondBtn;
    public ButtonAgent moreCoinBtn;
    bool m_Inited = false;
    /// <summary>
    /// Set by OnPlayerChanged and cleared in Update, so several level or experience events in one
    /// frame cause one refresh.
    /// </summary>
    bool upgradeDirty = false;

    void OnDestroy()
    {
        PlayerManager.GetInstance().eventor.Remove(OnPlayerChanged);
    }
    public UISlider energySlider;
    /// <summary>
    /// Seconds until the timer label is refreshed again; zero forces a refresh on the next Update.
    /// </summary>
    float tickTime = 0;
    void Update()
    {
        if (upgradeDirty) {
            upgradeDirty = false;
            // Level and experience are read when the refresh runs, so the latest values are shown
            // whichever event set the flag.
            System.UInt64 lv = PlayerManager.GetInstance().i64Lv;
            System.UInt64 exp = PlayerManager.GetInstance().nExp;
            SetPlayerLvAndExp((int)lv, (int)exp);
        }

        EnergyTickProcess();
    }
    void EnergyTickProcess()
    {
        if (!timer) return;

        // Counts down RealTime.deltaTime, so the label is rewritten roughly once per second rather
        // than every frame.
        if (tickTime > 0) {
            tickTime -= RealTime.deltaTime;
            return;
        }

        tickTime = 1.0f;
        // An inactive timer label is skipped, but the one-second wait still restarts.
        if (timer.gameObject.activeSelf) {
            float number = EnergyTick.nextTime;
            timer.text = string.Format("{0:00}:{1:00}", (int)(number / 60), (int)(number % 60));
            if ((int)PlayerManager.GetInstance().i64Energy >= EnergyTick.StaticMaxValue) {
                timer.text = "已满值";
            }
        }
    }

    void OnPlayerChanged(int attType, object param = null)
    {
        // The int event code is cast to PlayerAttType, and codes with no case are ignored.
        switch ((PlayerAttType)attType) {
            case PlayerAttType.player_icon:
                SetPlayerHead(PlayerManager.GetInstance().StrIcon);
                break;
            case PlayerAttType.player_name:
                SetPlayerName(PlayerManager.GetInstance().StrName);
                break;
            case PlayerAttType.player_lv:
            case PlayerAttType.player_exp:
                // Level and experience share one refresh because the label, slider and maximum
                // depend on both.
                upgradeDirty = true;
                break;
            case PlayerAttType.player_vip:
                SetPlayerVIP(PlayerManager.GetInstance().nVipLv);
                break;
            case PlayerAttType.player_energy:
                SetPlayerEnergy((int)PlayerManager.GetInstance().i64Energy);
                // Resetting tickTime makes the next Update refresh the countdown at once instead
                // of waiting up to a second.
                tickTime = 0;
                break;
            case PlayerAttType.player_coin:
                SetPlayerCoin((int)PlayerManager.GetInstance().nGold);
                break;
            case PlayerAttType.player_diamond:
                SetPlayerDiamond((int)PlayerManager.GetInstance().nMGameCoin);
                break;
            default:
                break;
        }
    }

    void MoreEnergy_Click(GameObject btn)
    {

        PlayerManager pm = PlayerManager.GetInstance();

        // When energy is already at its maximum, a message is shown instead of opening the store.
        if ((int)pm.i64Energy >= EnergyTick.StaticMaxValue) {
            MsgCenter.ShowMessage(97);
            return;
        }

        // Opens the store on the goods_type_fs category with a forward jump.
        ElviTix.Store.GameStore.OpenStore((int)ElviTix.Store.Goods.GoodsType.goods_type_fs, WindowActor.JumpType.forward, 0);
    }
    void MoreCoin_Click(GameObject btn)
    {

        ElviTix.Store.GameStore.OpenStore((int)ElviTix.Store.Goods.GoodsType.goods_type_coin, WindowActor.JumpType.forward, 0);
    }
    void MoreDiamond_Click(GameObject btn)
    {

        // Diamonds open the recharge window as a popup rather than going through the store.
        WindowActor.Instance.RedirectToWindow("RechargeWindow", WindowActor.JumpType.popup, null);
    }
}
