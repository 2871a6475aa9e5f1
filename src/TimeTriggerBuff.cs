/*
 * Periodic buff. Init turns the table Count into a tick interval and, through CalculateDataChange,
 * fixes per-tick HP and MP amounts from the sender's and owner's stats at that moment. Update
 * counts the timer down in scaled time and calls OnTimer when it runs out. OnTimer applies the
 * amounts by buff type, may show a heal popup, and for type 90 can add another buff and zero its
 * own active time. Later stat changes don't alter the amounts until Init runs again.
 */
using UnityEngine;
using ElviTix.TableUtility;

public class TimeTriggerBuff : Buff 
{
	/// <summary>
	/// Tick interval in seconds; m_timer holds the time left until the next tick.
	/// </summary>
	private	float	m_timerTime	=	0.0f;
	private float	m_timer		=	0.0f;
    private float m_hurt = 0.0f;
    private float m_mpRecover = 0.0f;
	/****************************************************************************************************]
	/*
	 * @brief constructor
	 * @param p1, TableBuff, buff table data.
	 * @param p2, Actor, actor inflicted this buff.
	 * @param p3, Actor, actor receiving this buff.
	 */
    public TimeTriggerBuff(TableBuff tableBuff, ActorDummy ownerDummy, ActorDummy senderDummy) :
        base(tableBuff, ownerDummy, senderDummy)
    {
        // nothing
	}
	/****************************************************************************************************]
	/*
	 * @brief update per frame
	 * @param none
	 * @return none
	 */
    public override void Update()
	{
		base.Update();

		// A negative timer stops ticking: with a Count of 0 the interval is 0, so the buff fires
		// on its first update and then stays below zero.
		if(m_timer <0.0f)
		{
			return;
		}
		
		m_timer	-= Time.deltaTime;
		if(m_timer <= 0.0f)
        {
			// While the owner is paused the tick is held at 0, so it fires on the first unpaused
			// frame.
			if (!m_owner.m_isPause)
            {
				OnTimer();
            }
			else
			{
				m_timer = 0.0f;
			}
		}
	}
	/****************************************************************************************************]
	/*
	 * @brief triger this buff
	 * @param p1, SkillInfo, skill caused this buff.
	 * @return none
	 */
    public override void Init(SkillInfo skillInfo)
    {
        // Count is in milliseconds: 1500 gives a 1.5 s interval, and the first tick comes after
        // one full interval.
        m_timer = m_timerTime = m_tableBuff.Count * 0.001f;

        if(m_timer < 0.0f)
        {
            m_timer = 0.0f;
        }

        CalculateDataChange();

        base.Init(skillInfo);
    }

	private	void	OnTimer()
	{
        switch (m_tableBuff.Type)
        { 
            case 80: 
                {
                    // Type 80 takes hurt from the owner and gives the sender Param percent of it,
                    // scaled by the sender's healed factor: hurt 100, Param 50 and a factor of 1
                    // give the sender 50.
                    m_owner.ChangeHp(-m_hurt, DamageInfoManager.NumberLevel.Normal);
                    m_sender.ChangeHp(m_hurt * m_tableBuff.Param * 0.01f * m_sender.cDataManageExt.GetActorHealed(),
                        DamageInfoManager.NumberLevel.Normal);
                    break;
                }

            default:
                {
                    // Positive amounts are scaled by the owner's GetActorHealed factor; zero or
                    // negative amounts pass through unchanged.
                    if (m_hurt > 0)
                    {
                        m_owner.ChangeHp(m_hurt * m_owner.cDataManageExt.GetActorHealed(), DamageInfoManager.NumberLevel.Normal);
                    }
                    else
                    {
                        m_owner.ChangeHp(m_hurt, DamageInfoManager.NumberLevel.Normal);
                    }
                    m_owner.ChangeMp(m_mpRecover, DamageInfoManager.NumberLevel.Normal);
                    break;
                }
        }

		// Adding the interval to the remainder keeps any overshoot: a timer at -0.02 with a 1 s
		// interval fires next after 0.98 s.
		m_timer	+=	m_timerTime;

        switch (m_tableBuff.Type)
        { 
            case 27: 
            case 28: 
            case 55:
            case 56:
            case 57:
            case 58:
            case 59:
            case 60:
            case 73:
            case 85:
                {
                    // For these types, the Heal popup appears on the head bone only when the
                    // amount is 0 and the owner's healed factor is 0.
                    if (m_hurt == 0f &&
                        m_owner.cDataManageExt.GetActorHealed() == 0)
                    {
                        DamageInfoManager.Instance.showDamage(
                            GHelper.getSubGameObjectByPath(m_owner.m_objActor, "Bip001 Head").transform, 
                            DamageInfoManager.TypeID.Heal);
                    }

                    break;
                }
        }

        // Type 90: once the owner's MP is at or below 0 after a tick, the buff with id Param is
        // added and this buff's active time is zeroed.
        if (m_tableBuff.Type == 90 &&  
            m_owner.cDataManageExt.GetMp() <= 0)
        {
            m_owner.cBuffManagerExt.AddBuff(m_tableBuff.Param, m_sender);
            m_activeTime = 0;
        }
	}

    private void CalculateDataChange()
    { 
        // Types not listed leave both amounts unchanged, which means 0 on a fresh buff.
        switch (m_tableBuff.Type ) 
        {
            case 21: 
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
                {
                    // Types 21 to 26 pass 1 to 6 as the base-hurt kind, then scale by QDamage
                    // percent: a base of 200 with a QDamage of 150 gives 300.
                    m_hurt = SkillManager.CalculateBaseHurt(m_tableBuff.Type - 20,
                        m_sender.cDataManageExt, m_owner.cDataManageExt);

                    m_hurt *= m_tableBuff.QDamage * 0.01f;

                    if (m_sender.isHero && m_owner.IsMonster())
                    {
                        DataManager.Instance.comboData.addHeroEvaluate(ComboData.EvaluateType.XueLiuBuZhi, m_sender);
                    }
                    break;
                }

            case 27: 
                {
                    m_hurt = m_tableBuff.QDamage;
                    break;
                }

            case 28:
                {
                    // QDamage is read in hundredths of a percent here: an Hp of 5000 with a
                    // QDamage of 200 gives 100.
                    m_hurt = (float)m_owner.cDataManageExt.actorAttrs[0].Hp * m_tableBuff.QDamage * 0.0001f;
                    break;
                }

            case 53:
            // Types 53 and 90 set only MP recovery; their HP amount stays as it was.
            case 90: 
                {
                    m_mpRecover = m_tableBuff.QDamage;
                    break;
                }
            case 55: 
                {
                    m_hurt = (float)m_sender.cDataManageExt.actorAttrs[0].Pwr * m_tableBuff.QDamage * 0.01f;
                    break;
                }

            // Types 56 to 60 and 85 add Pwr to one other sender attribute before the percent
            // scale: Pwr 100 plus 50 with a QDamage of 20 gives 30.
            case 56: 
                {
                    m_hurt = ((float)m_sender.cDataManageExt.actorAttrs[0].Pwr +
                              (float)m_sender.cDataManageExt.actorAttrs[0].Wpk) * 
                              m_tableBuff.QDamage * 0.01f;
                    break;
                }
            case 57: 
                {
                    m_hurt = ((float)m_sender.cDataManageExt.actorAttrs[0].Pwr +
                              (float)m_sender.cDataManageExt.actorAttrs[0].Spk) *
                              m_tableBuff.QDamage * 0.01f;
                    break;
                }
            case 58: 
                {
                    m_hurt = ((float)m_sender.cDataManageExt.actorAttrs[0].Pwr +
                              (float)m_sender.cDataManageExt.actorAttrs[0].Wrd) *
                              m_tableBuff.QDamage * 0.01f;
                    break;
                }
            case 59: 
                {
                    m_hurt = ((float)m_sender.cDataManageExt.actorAttrs[0].Pwr +
                              (float)m_sender.cDataManageExt.actorAttrs[0].Wak) * 
                              m_tableBuff.QDamage * 0.01f;
                    break;
                }
            case 60: 
                {
                    m_hurt = ((float)m_sender.cDataManageExt.actorAttrs[0].Pwr +
                              (float)m_sender.cDataManageExt.actorAttrs[0].Sak) * 
                              m_tableBuff.QDamage * 0.01f;
                    break;
                }
            case 73:
                {
                    m_hurt = (float)m_sender.cDataManageExt.actorAttrs[0].Mrv * m_tableBuff.QDamage * 0.01f;
                    break;
                }
            case 80:
                {
                    // Taken from the owner's HP at Init, so every tick uses the same amount: an HP
                    // of 1000 with a QDamage of 10 gives 100.
                    m_hurt = (float)m_owner.cDataManageExt.GetHp() * m_tableBuff.QDamage * 0.01f;
                    break;
                }
            case 85:
                {
                    m_hurt = ((float)m_sender.cDataManageExt.actorAttrs[0].Pwr +
                              (float)m_sender.cDataManageExt.actorAttrs[0].Mrv) * m_tableBuff.QDamage * 0.01f;
                    break;
                }
        }
    }
}
