/*
 * Plays a spinning-wheel reveal for a random biography event and then runs that event on the map's
 * end item. ShowRandom builds three slot ids in UpdateRandomItemList, with the rolled id always in
 * the middle slot. It then starts PlayRefreshRandomEffect, which spins each Artascope wheel so the
 * slot's icon lands in front, while Update drives the roll effects and slows the spin. After the
 * spin the slots are revealed and the result text shown, and the middle slot's tween hands control
 * to the continue button, which runs the event. Clicks stay blocked from the start of the spin
 * until then.
 */
using ElviTix.TableUtility;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BiographyRandomShow : MonoBehaviour {

    public ButtonAgent[] m_NewSkill;
    public Transform m_Wheel;
    public Artascope[] m_RefreshArtascope;
    public FadeEffect[] m_RollEffect;
    public UILabel m_ResultLabel;
    public ButtonAgent m_GoOnButton;

	public int currentId;

    BiographyWindow mBiographyWindow;
    BiographyRandomEvent[] mEventDatas;

    float m_RollEffect_rate_startTime = 0.3f;
    float m_RollEffect_rate_endTime = 0.3f;

    int m_refresh_times = 3;
    float m_refresh_time1 = 0.5f;
    float m_refresh_time2 = 2f;
    float m_refresh_time3 = 1f;

    public List<int> resultIds = new List<int>();

    void Start () {
        mBiographyWindow = WindowManager.Instance.findWindow("BiographyWindow") as BiographyWindow;

        if (mBiographyWindow == null)
        {
            return;
        }
    }

    public void ShowRandom(int id)
    {
        this.gameObject.SetActive(true);
        currentId = id;
        UpdateRandomItemList(currentId);
        StartCoroutine(PlayRefreshRandomEffect());
    }


    IEnumerator PlayRefreshRandomEffect()
    {
		// ButtonAgent.enableClick is static, so this blocks clicks on all buttons until it is set
		// back to true.
		ButtonAgent.enableClick = false;

        RefreshAllSkills();

        // Waits for the whole spin, 0.5 + 2 + 1 = 3.5 seconds: the same three phases passed to
        // each wheel rotation.
        yield return new WaitForSeconds(m_refresh_time1 + m_refresh_time2 + m_refresh_time3);

        Effect effect = null;

        BiographyRandomEvent data = null;

        for (int i = 0; i < m_NewSkill.Length; i++)
        {
            if (!m_NewSkill[i].gameObject.activeSelf)
            {
                m_NewSkill[i].gameObject.SetActive(true);

                // Only slots holding the rolled id get an effect, chosen by grade: 5, 2 to 4, and
                // 9999 each have their own, and other grades get none. data keeps the row of the
                // last such slot for the result text.
                if (resultIds[i] == currentId)
                {
                    data = TableManager.GetInstance().GetData<BiographyRandomEvent>(currentId);
                    if (data != null)
                    {
                        if (data.grade == 5)
                        {
                            effect = EffectManager.Instance.play(1298, null, m_NewSkill[i].m_Label.gameObject);
                        }
                        else if (data.grade >= 2 && data.grade <= 4)
                        {
                            effect = EffectManager.Instance.play(1297, null, m_NewSkill[i].m_Label.gameObject);
                        }
                        else if (data.grade == 9999)
                        {
                            effect = EffectManager.Instance.play(1312, null, m_NewSkill[i].m_Label.gameObject);
                        }
                    }
                }
            }
        }

        m_Wheel.gameObject.SetActive(false);
        m_ResultLabel.text = MainToolkit.LookUpDictionary(data.descId);
        yield return new WaitForSeconds(m_refresh_time3);

        // Slot 1 is the tweened one because UpdateRandomItemList always puts the rolled id there.
        // Without a TweenCtrl the event runs after one more second, with no continue button.
        TweenCtrl tctrl = m_NewSkill[1].GetComponent<TweenCtrl>();
        if (tctrl)
        {
			tctrl.dele_OnOver = onTweenCtrl;
            tctrl.PlayForward();
        }
        else
        {
            yield return new WaitForSeconds(m_refresh_time3);

			ButtonAgent.enableClick = true;

			onRandomExecuteEvent();

            gameObject.SetActive(false);
        }
    }

    void onTweenCtrl(TweenCtrl.PlayMode mode, bool isfinish)
    {
		if (isfinish)
		{
			ButtonAgent.enableClick = true;
			// The continue button is wired only after the tween finishes, so it cannot run the
			// event early.
			m_GoOnButton.delegates = GoOnBtn_Click;
		}
	}

    void GoOnBtn_Click(GameObject go)
    {
        onRandomExecuteEvent();
        this.gameObject.SetActive(false);
    }

	public void onRandomExecuteEvent()
    {
        for (int i = 0; i < mBiographyWindow.mmPBiographymap.points.Length; i++)
        {
            BiographyItem item = mBiographyWindow.mmPBiographymap.points[i].GetComponentInChildren<BiographyItem>();
            if (item != null && item.itemId == BiographyManager.GetInstance().mEndId)
            {
                item.onRandomExecuteEvent();
            }
        }
    }

    void RefreshAllSkills(bool refresh_skill = false)
    {
        m_Wheel.gameObject.SetActive(true);

        for (int i = 0; i < m_NewSkill.Length; i++)
        {
            if (m_NewSkill[i].gameObject.activeSelf)
            {
                m_NewSkill[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < m_RefreshArtascope.Length; i++)
        {
            // A wheel whose index has a slot row shows that row's icon. When no rows exist at all,
            // a fallback icon is shown; otherwise no surface is set and the mask stays 0.
            bool refresh_result = mEventDatas != null && i < mEventDatas.Length;
            m_RefreshArtascope[i].ResetSurfaceFront();
            int set_sprite_cnt = 0;
            List<int> not_front_set_sprite_idxes = new List<int>();
            for (int j = m_RefreshArtascope[i].count - 1; j >= 0; j--)
            {
                if (!m_RefreshArtascope[i].IsFrontSurface(j))
                {
                    not_front_set_sprite_idxes.Add(j);
                }
            }
            // The target surface is drawn at random from the surfaces for which IsFrontSurface is
            // false.
            int rand_sprite_idx = not_front_set_sprite_idxes[UnityEngine.Random.Range(0, not_front_set_sprite_idxes.Count)];
            not_front_set_sprite_idxes.Remove(rand_sprite_idx);
            ArtascopeSurface rand_artasurface = m_RefreshArtascope[i].SurfaceAt(rand_sprite_idx);
            if (refresh_result)
            {
                GHelper.setSprite(rand_artasurface.m_Sprite, mEventDatas[i].icon);
                if (rand_artasurface.m_Sprite2)
                {
                    GHelper.setSprite(rand_artasurface.m_Sprite2, Formatter.ReflectLevelBoxSpr(1, false));
                }
                // The mask marks the surface already set: index 5 gives 1 << 5 = 32, and index 33
                // wraps to bit 1, value 2. It is passed on to the atlas and random-sprite calls.
                set_sprite_cnt |= 1 << (rand_sprite_idx % 32);
            }
            else if (mEventDatas == null)
            {
                GHelper.setSprite(rand_artasurface.m_Sprite, "itemicons0.xingdongdian");
                set_sprite_cnt |= 1 << (rand_sprite_idx % 32);
            }
            m_RefreshArtascope[i].SetSameAtlasWith(rand_sprite_idx, refresh_skill, set_sprite_cnt);
             m_RefreshArtascope[i].RandomSurfaceSprite(refresh_skill, set_sprite_cnt);
            float angle_offset = m_RefreshArtascope[i].DeltaAngleToFront(rand_sprite_idx, 1);
            // The rotation covers the angle that brings the chosen surface to the front plus
            // m_refresh_times full turns, across the three timing phases. For example, 40 degrees
            // becomes 40 + 3 × 360 = 1120.
            m_RefreshArtascope[i].StartRotate(new Artascope.PhysicalRoate(angle_offset + 360f * m_refresh_times, m_refresh_time1, m_refresh_time2, m_refresh_time3));
        }
        AudioSystem.Instance.play(187, null, AudioSystem.SwitchType.Fade, null);
    }

    void Update()
    {
        OnRefreshScrollProcess();
    }

    void OnRefreshScrollProcess()
    {
        if (m_RollEffect != null)
        {
            for (int i = 0; i < m_RollEffect.Length; i++)
            {
                Artascope.PhysicalRoate coro = (i >= m_RefreshArtascope.Length || !m_RefreshArtascope[i]) ? null : (m_RefreshArtascope[i].currentRotate as Artascope.PhysicalRoate);
                // Progress is elapsed time over total time of the wheel's current physical
                // rotation, or 0 when it has none. It is then remapped through
                // MainToolkit.FactorValue with 0.3 as its start and clamped to 0..1.
                float passed_rate = coro != null ? coro.elapsedTime / coro.totalTime : 0.0f;
                passed_rate = Mathf.Clamp01(MainToolkit.FactorValue(m_RollEffect_rate_startTime, 1.0f, passed_rate));
                if (m_RollEffect[i])
                {
                    bool show_effect = passed_rate != 0;
                    // The XOR is true only when the active state and the wanted state differ, so
                    // SetActive is called only on a change.
                    if (m_RollEffect[i].gameObject.activeSelf ^ show_effect)
                    {
                        m_RollEffect[i].gameObject.SetActive(show_effect);
                    }
                    if (show_effect)
                    {
                        m_RollEffect[i].value = passed_rate;
                    }
                    // The wheel speed falls as progress rises but never below 0.3: progress 0.2
                    // gives 0.8, and progress 0.9 gives 0.3.
                    float addSpeedFactor = Mathf.Max(m_RollEffect_rate_endTime, 1.0f - passed_rate);
                    if (m_RefreshArtascope[i])
                    {
                        m_RefreshArtascope[i].speedFactor = addSpeedFactor;
                    }
                }
            }
        }
    }

    public void UpdateRandomItemList(int findex)
    {
        resultIds.Clear();

        if (findex == 0)
        {
            LogManager.GetInstance().LogError("随机失败");
            gameObject.SetActive(false);
            return;
        }


        BiographyRandomEvent result = TableManager.GetInstance().GetData<BiographyRandomEvent>(findex);

        List<int> ramdList = RandomSkillIds(findex);

        // Grade 3 or 4 gives [id, id, random], grade 2 gives [random, id, random], and any other
        // grade gives [id, id, id]; in each case slot 1 holds id.
        if (result.grade == 3 || result.grade == 4)
        {
            resultIds.Add(findex);
			resultIds.Add(findex);
			resultIds.Add(ramdList[0]);
		}
		else if(result.grade == 2)
		{
			resultIds.Add(ramdList[0]);
			resultIds.Add(findex);
			resultIds.Add(ramdList[1]);
		}
		else
        {
            resultIds = new List<int>() { findex, findex, findex };
        }

        // Rows are stored per slot. A missing row leaves that slot's icons as they were and its
        // entry null.
        mEventDatas = new BiographyRandomEvent[m_NewSkill.Length];

        for (int i = 0; i < m_NewSkill.Length; i++)
        {
            if (m_NewSkill[i])
            {
                m_NewSkill[i].m_Icon.gameObject.SetActive(true);
                m_NewSkill[i].m_SubIcon.gameObject.SetActive(true);

                mEventDatas[i] = TableManager.GetInstance().GetData<BiographyRandomEvent>(resultIds[i]);

                if (mEventDatas[i] != null)
                {
                    GHelper.setSprite(m_NewSkill[i].m_Icon, mEventDatas[i].icon);
                    GHelper.setSprite(m_NewSkill[i].m_SubIcon, Formatter.ReflectLevelBoxSpr(mEventDatas[i].grade, false));
                }
            }
        }
    }

    List<int> RandomSkillIds(int storyId) 
    {
        int poolIndex = -1;
        int count = 3;
        int poolSize = TableManager.GetInstance().GetPoolSize(typeof(BiographyRandomEvent));

        System.Random ran = new System.Random();

        List<int> result = new List<int>();           
 
        // Draws ids from 1 to poolSize, keeping distinct ones until three are found or poolSize
        // draws are used, so fewer than three can come back. With poolSize 5, draws of 3, 3, 1, 5
        // give [3, 1, 5].
        for (int i = 0; i < poolSize; i++)
        {
            poolIndex = ran.Next(1, poolSize + 1);            
            if (!result.Contains(poolIndex))
            {                                
                result.Add(poolIndex);              
                if (result.Count >= count) 
                {
                    break;
                }
            }           
        }

        return result;
    }


    private void OnDisable()
    {
        m_GoOnButton.gameObject.SetActive(false);
		m_ResultLabel.gameObject.SetActive(false);


		// Returns the middle slot to its local origin for the next showing.
		m_NewSkill[1].transform.localPosition = Vector3.zero;
    }
}
