/*
 * Lays out a star map on several parallax layers, spawns a star under each anchor of the upper
 * layer, and draws line effects between consecutive stars. Each frame, drag input and focus
 * targets set a target offset and scale, and the shown offset and scale ease toward them and are
 * applied to every layer through per-layer factors. OnFocus and LoseFocus switch between two slide
 * limits and two scale targets. LevelUpProcess blocks input through GRoot.isIdle and
 * ButtonAgent.enable_press, moves an effect from star to star, grants rewards, then restores
 * input. DrawStarLines waits for that idle flag before it redraws the lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo.message;
using UnityEngine;
using ElviTix.TableUtility;

/// <summary>
/// 星图管理
/// </summary>
public class StarMap : MonoBehaviour
{
    /// <summary>
    /// Per-layer settings. The slide factor multiplies the shared offset. The scale factor is the
    /// layer's full scale when focused: scale = 1 + m_scale * (factor - 1), so a factor of 1.5 at
    /// blend 0.5 gives 1.25.
    /// </summary>
    [Serializable]
    public class LayerInfo
    {
        // layer
        public Transform m_transform;
        // 滑动比例
        public float m_slide_factor = 1;
        // 放大比例
        public float m_scale_factor = 1;
    }
    // 上层
    public Transform up_layer;
    // 中层
    public Transform middle_layer;
    // 底层
    public Transform backgroud_layer;
    // 点击空白处的BUTTON
    public ButtonAgent background_button;
    // 列表
    private Transform[] mStarListTransforms;

    // 图层
    public LayerInfo[] m_layers;
    // 滑动和缩放
    // 正常状态的滑动限制
    public Vector2 m_normal_slide_width = new Vector2(100, 0);
    // 选中状态的滑动限制
    public Vector2 m_foucs_slide_limit = new Vector2(100, 100);
    // 滑动灵敏度
    public float m_sensitive = 1;
    // 移动迁
    public float m_move_speed = 0.2f;
    // 是否focus
    private bool m_is_focus = false;
    /// <summary>
    /// Latest drag delta times sensitivity; SlideLayerProcess consumes it once per frame and then
    /// resets it to zero.
    /// </summary>
    private Vector2 m_drag_offset;
    /// <summary>
    /// Target offset, clamped to the current mode's limits whenever a drag is applied.
    /// </summary>
    private Vector2 m_pos_offset;
    /// <summary>
    /// Displayed offset, eased toward m_pos_offset and written to the layers by SlideLayer.
    /// </summary>
    private Vector2 m_offset;
    /// <summary>
    /// Current scale blend: 0 leaves layers at scale 1, and 1 gives each layer its m_scale_factor.
    /// </summary>
    private float m_scale;
    /// <summary>
    /// Target scale blend: OnFocus sets it to 1 and LoseFocus sets it to 0.
    /// </summary>
    private float m_scale_offset;

    /// <summary>
    /// Stars in the order their anchors came back from GetComponentsInChildren. Each star is joined
    /// by a line to the next one, so this order defines the path.
    /// </summary>
    private List<StarItem> mListStarItem = new List<StarItem>();
    /// <summary>
    /// Returns the same list instance as starItems.
    /// </summary>
    public List<StarItem> m_listStar { get { return mListStarItem; } }
    public List<StarItem> starItems
    {
        get { return mListStarItem; }
    }

    //储存连线特效
    private List<Effect> m_lines_effect = new List<Effect>();

    /// <summary>
    /// The anchors are collected before any star prefab is instantiated, so spawned stars never end
    /// up in the anchor list.
    /// </summary>
    void Awake()
    {
        // 寻找主星列表
        mStarListTransforms = up_layer.GetComponentsInChildren<Transform>();
        
        //生成星
        UnityEngine.Object prefab = ResManager.GetInstance().loadAssetSync(UILayout.UIPrefabPath + "UI_Star", ResManager.ResideType.None);
        // GetComponentsInChildren also returns up_layer's own transform, which is why the check
        // below skips it.
        for (int i = 0; i < mStarListTransforms.Length; i++)
        {
            if (mStarListTransforms[i] != up_layer)
            {
                GameObject objIns = UnityEngine.Object.Instantiate(prefab) as GameObject;
                // Parenting to the anchor and zeroing the local position puts the star exactly on
                // its anchor.
                objIns.transform.parent = mStarListTransforms[i];
                objIns.transform.localPosition = Vector3.zero;
                mListStarItem.Add(objIns.GetComponent<StarItem>());
            }
        }

        // 设置星星管理星星
        StarMapManager.window.starmap = this;
        // 背景BUTTON
        if (null != background_button)
        {
            // Clicking empty space clears the selection through OnBackGroundClick.
            background_button.onPressCoroutineOverByEffect = OnBackGroundClick;
        }

        // 画星星连线
        StartCoroutine(DrawStarLines());
    }

    void Start()
    {
        // Layer 5 is Unity's built-in UI layer. The camera rendering it gets the orthographic size
        // the window manager uses.
        Camera _camera = NGUITools.FindCameraForLayer(5);
        _camera.orthographicSize = WindowManager.standerOrtho;
    }

    /// <summary>
    /// Drag input, focus changes and level-up tracking only set targets; this per-frame call is
    /// what moves and scales the layers.
    /// </summary>
    void Update()
    {
        // 滑动和放缩
        SlideLayerProcess();
    }

    // 画星星连线
    public IEnumerator DrawStarLines()
    {
        // A plain integer is not a wait instruction, so Unity resumes the coroutine on the next
        // frame, just as it would after yield return null.
        yield return 2;
        // 等待升级流程结束
        while (!GRoot.GetInstance().isIdle)
        {
            // LevelUpProcess clears isIdle while it runs, so lines are not rebuilt in the middle
            // of its animation.
            yield return null;
        }

        // 清理之前的连线
        for (int i = 0; i < m_lines_effect.Count; i++)
        {
            // Existing line effects are stopped before the list is emptied, so lines are not
            // duplicated when Refresh runs again.
            m_lines_effect[i].stop();
            m_lines_effect[i] = null;
        }
        m_lines_effect.Clear();
        // 根据已经激发的星星数量，逐个激发连线
        for (int i = 1; i < mListStarItem.Count; i++)
        {
            // The line into star i is chosen from star i's state, with a fallback effect for any
            // other state. For N stars there are N-1 lines, and none for 0 or 1 star.
            int id = 1213;
            switch (mListStarItem[i].isActive)
            {
                case StarItem.StarState.stage_passed:
                    id = 1219;
                    // bigStarID only ever increases here, so it holds the largest star id among
                    // passed stars.
                    if(StarMapManager.bigStarID<mListStarItem[i].starId)
                        StarMapManager.bigStarID=mListStarItem[i].starId;
                    break;

                case StarItem.StarState.stage_actived:
                    id = 1214;
                    break;
            }

            // The previous star's temp_object is placed on that star so the line starts there and
            // ends on star i.
            mListStarItem[i - 1].temp_object.transform.position = mListStarItem[i - 1].transform.position;
            Effect e = EffectManager.GetInstance().play(id,
                                                    mListStarItem[i - 1].temp_object,
                                                    mListStarItem[i].gameObject,null,null,0);
            m_lines_effect.Add(e);
            // Reparenting under up_layer makes the line move and scale with that layer.
            e.effectRoot.transform.parent = up_layer;

            mListStarItem[i - 1].temp_object.transform.position = mListStarItem[i - 1].transform.position;
        }
    }

    // 刷新星星图
    public void Refresh()
    {

        // Each star updates its own state first, because DrawStarLines reads isActive to pick the
        // line effects.
        for (int i = 0; i < mListStarItem.Count; i++)
        {
            mListStarItem[i].RefreshItem();
        }
        StartCoroutine(DrawStarLines());
    }

    // 点击空地回调函数
    public void OnBackGroundClick(GameObject go)
    {
        // Star id 0 with no item means no selection.
        StarMapManager.SelectStar(0, null);
    }

    // 滑动处理
    void OnDrag(Vector2 delta)
    {
        // Each drag event overwrites the value rather than adding to it, so if several arrive
        // before Update runs, only the last one counts.
        m_drag_offset = delta * m_sensitive;
    }

    void SlideLayerProcess()
    {
        // Drags add to the target, then the target is clamped. With normal limits (100, 0), y is
        // forced to 0; a target x of 90 plus a drag of 30 becomes 120, which is clamped to 100.
        if (!m_drag_offset.Equals(Vector2.zero))
        {
            m_pos_offset += m_drag_offset;
            if (m_is_focus)
            {
                m_pos_offset.x = Mathf.Clamp(m_pos_offset.x, -m_foucs_slide_limit.x, m_foucs_slide_limit.x);
                m_pos_offset.y = Mathf.Clamp(m_pos_offset.y, -m_foucs_slide_limit.y, m_foucs_slide_limit.y);
            }
            else
            {
                m_pos_offset.x = Mathf.Clamp(m_pos_offset.x, -m_normal_slide_width.x, m_normal_slide_width.x);
                m_pos_offset.y = Mathf.Clamp(m_pos_offset.y, -m_normal_slide_width.y, m_normal_slide_width.y);
            }
            m_drag_offset = Vector2.zero;
        }
        // 位置变化
        if ((m_pos_offset - m_offset).magnitude > 1)
        {
            // Each frame covers m_move_speed of the remaining gap: going from 0 toward 100 at 0.2
            // gives 20, 36, 48.8, and so on. This depends on frame rate, and easing stops once the
            // gap is within 1 unit.
            m_offset.x = Mathf.Lerp(m_offset.x, m_pos_offset.x, m_move_speed);
            m_offset.y = Mathf.Lerp(m_offset.y, m_pos_offset.y, m_move_speed);
            SlideLayer();
        }
        // 比例变化
        if (Mathf.Abs(m_scale_offset - m_scale) > 0.01f)
        {
            // The scale blend eases the same way and stops within 0.01 of its target.
            m_scale = Mathf.Lerp(m_scale, m_scale_offset, m_move_speed);
            ScaleLayer();
        }
    }

    // 滑动所有层
    void SlideLayer()
    {
        // Sets each layer's absolute x and y to offset times slide factor and keeps z. A factor of
        // 0.5 makes that layer move half as far, which gives the parallax.
        for (int i = 0; i < m_layers.Length; i++)
        {
            // 检查一下，略过无效层
            LayerInfo _layer = m_layers[i];
            if (_layer == null || _layer.m_transform == null) continue;
            Vector3 _localPos = _layer.m_transform.transform.localPosition;
            // 按照比例滑动此层
            _localPos.x = m_offset.x * _layer.m_slide_factor;
            _localPos.y = m_offset.y * _layer.m_slide_factor;
            _layer.m_transform.transform.localPosition = _localPos;
        }
    }

    // 放大缩小所有层
    void ScaleLayer()
    {
        // There is no null check here as there is in SlideLayer, so every entry in m_layers must
        // have a transform.
        for (int i = 0; i < m_layers.Length; i++)
        {
            // 设置缩放
            m_layers[i].m_transform.localScale =
                Vector3.one * (1 + m_scale * (m_layers[i].m_scale_factor - 1));
        }
    }

    // 获取需要移动的距离(focus模式)
    public Vector2 GetOffsetWithFocus(Vector3 pos)
    {
        // Uses layer 0 as the reference. Dividing by the slide factor undoes how layers move, and
        // multiplying by the scale factor accounts for focused zoom. Example: x = 50, slide 1,
        // scale 2 gives -100, then clamped to ±m_foucs_slide_limit.x.
        Vector2 _offset;
        _offset.x = Mathf.Clamp(-pos.x / m_layers[0].m_slide_factor *
                                 m_layers[0].m_scale_factor,
                                 -m_foucs_slide_limit.x, m_foucs_slide_limit.x);
        _offset.y = Mathf.Clamp(-pos.y / m_layers[0].m_slide_factor *
                                 m_layers[0].m_scale_factor,
                                 -m_foucs_slide_limit.y, m_foucs_slide_limit.y);
        return _offset;
    }

    // 获取需要移动的距离(无focus模式)
    public Vector2 GetOffsetWithoutFocus(Vector3 pos)
    {
        // Unscaled version of the above. y is 0 to match normal mode, and x is still clamped to
        // the focus x limit.
        Vector2 _offset;
        _offset.x = Mathf.Clamp(-pos.x / m_layers[0].m_slide_factor,
                                 -m_foucs_slide_limit.x, m_foucs_slide_limit.x);
        _offset.y = 0;
        return _offset;
    }

    // 聚焦到选中星星
    public void OnFocus()
    {
        // Retargets on every call; the local position of the selected button's parent is the point
        // to centre.
        m_pos_offset = GetOffsetWithFocus(StarMapManager.previous_button.transform.parent.localPosition);
        // Entering focus happens only once. SlideLayer applies the current offset right away, and
        // Update then eases toward the new target and scale.
        if (!m_is_focus)
        {
            m_is_focus = true;
            m_scale_offset = 1;
            SlideLayer();
        }
    }

    // 解除选中星星的聚焦
    public void LoseFocus()
    {
        // Dividing by layer 0's scale factor converts the focused offset back to unscaled space,
        // e.g. 80 / 2 = 40, before clamping to the normal width.
        if (m_is_focus)
        {
            m_is_focus = false;
            m_scale_offset = 0;
            m_pos_offset.x = Mathf.Clamp(m_pos_offset.x / m_layers[0].m_scale_factor,
                                          -m_normal_slide_width.x, m_normal_slide_width.x);
            m_pos_offset.y = 0;
            SlideLayer();
        }
    }

    // 激发升级图标
    public void PlayLevelUpProcess(int choosed_star, List<int> level_list, RewardMsg levelRewards)
    {
        // Runs the level-up sequence as a coroutine on this component.
        StartCoroutine(LevelUpProcess(choosed_star, level_list, levelRewards));
    }

    // 负责升级过程中的顺序执行
    public IEnumerator LevelUpProcess(int choosed_star, List<int> level_list, RewardMsg levelRewards)
    {
        // 屏蔽按键事件
        GRoot.GetInstance().isIdle = false;
        // Both flags stay off until the last lines of this coroutine, which also keeps
        // DrawStarLines waiting.
        ButtonAgent.enable_press = false;
        // id is the list index of the hero's current star and had_active is the index of
        // choosed_star. Both stay 0 when nothing matches, so "not found" looks the same as the
        // first star.
        int id = 0;
        int had_active = 0;
        // 寻找升级前后的位置
        for (int i = 0; i < mListStarItem.Count; i++)
        {
            // 获取
            if (StarMapManager.m_choosed_hero != null)
            {
                if (mListStarItem[i].starId == StarMapManager.m_choosed_hero.starid)
                {
                    id = i;
                }    
            }
            
            if (mListStarItem[i].starId == choosed_star)
            {
                had_active = i;
            }
        }
        // Any previous selection loses focus before the animation starts.
        if (null != StarMapManager.previous_button) StarMapManager.previous_button.SetFocus(false);
        // If the hero is at index 0 and the chosen star is the last one, every line is replayed
        // from the start. Otherwise only the segment from id to had_active is animated.
        if (id == 0 && had_active + 1 >= mListStarItem.Count)
        {
            StarMapManager.window.ShowAttributeWindow(false, false);
            StarMapManager.SelectStar(0, null);
            // 清理之前的连线
            for (int i = 0; i < m_lines_effect.Count; i++)
            {
                m_lines_effect[i].stop();
                m_lines_effect[i] = null;
            }
            m_lines_effect.Clear();
            // 根据已经激发的星星数量，逐个激发连线
            for (int i = 1; i < mListStarItem.Count; i++)
            {
                // One line is drawn for every consecutive pair, with a sound for each.
                mListStarItem[i - 1].temp_object.transform.position = mListStarItem[i - 1].transform.position;
                Effect e = EffectManager.GetInstance().play(1219,
                                                        mListStarItem[i - 1].temp_object,
                                                        mListStarItem[i].gameObject,null,null,0);
                e.effectRoot.transform.parent = up_layer;
                AudioSystem.GetInstance().play(200, GRoot.GetInstance().BATTLE_SOUND_VOLUMN, AudioSystem.SwitchType.Fade, null);
                m_lines_effect.Add(e);
            }
            // The duration is the time of the curve's last key, and Evaluate(elapsed time) gives
            // the progress along each segment, so the curve needs at least one key.
            int _length = StarMapManager.window.line_show_curve_all.length;
            float _duration = StarMapManager.window.line_show_curve_all.keys[_length - 1].time;
            // 移动粒子效果
            for (int i = 0; i < mListStarItem.Count - 1; i++)
            {
                // 每个连接节点都显示出来
                if (i == 0)
                {
                    // No segment leads into the first star, so it is activated before the first
                    // move.
                    mListStarItem[i].SetActive();
                }
                GameObject _ight = mListStarItem[i].temp_object;
                Effect _effect = EffectManager.GetInstance().play(1213,
                                                    mListStarItem[i].gameObject,
                                                    _ight,null,null,0);
                AudioSystem.GetInstance().play(200, GRoot.GetInstance().BATTLE_SOUND_VOLUMN, AudioSystem.SwitchType.Fade, null);
                _effect.effectRoot.transform.parent = up_layer;
                m_lines_effect.Add(_effect);
                // The effect attached to the moving object is stopped when it arrives, below.
                Effect _iglight = EffectManager.GetInstance().play(1212,
                                                     _ight,
                                                     _ight,null,null,0);
                float _time = 0;
                // Each frame the object is moved along the segment and the target offset is
                // pointed at it, so the map follows it in normal mode.
                while (_time < _duration)
                {
                    _time += Time.deltaTime;
                    _ight.transform.position = Vector3.Lerp(mListStarItem[i].transform.position,
                                                  mListStarItem[i+1].transform.position,
                                                  StarMapManager.window.line_show_curve_all.Evaluate(_time));
                    m_pos_offset = GetOffsetWithoutFocus(mListStarItem[i].transform.parent.localPosition + 
                                                         _ight.transform.localPosition);
                    yield return null;
                }
                // 到达后，激活它
                mListStarItem[i+1].SetActive();
                EffectManager.GetInstance().play(1210,
                                                 _ight,
                                                 _ight,null,null,0);
                AudioSystem.GetInstance().play(201, GRoot.GetInstance().BATTLE_SOUND_VOLUMN, AudioSystem.SwitchType.Fade, null);
                _iglight.stop();
                _iglight = null;
                yield return new WaitForSeconds(StarMapManager.window.active_show_time_all);
            }

            // 隐藏掉升级了的提示
            for (int i = 0; i < mListStarItem.Count; i++)
            {
                // After the chain finishes, every star gets the same closing effect.
                EffectManager.GetInstance().play(1221,
                                                 mListStarItem[i].gameObject,
                                                 mListStarItem[i].gameObject,null,null,0);
            }
            yield return new WaitForSeconds(StarMapManager.window.active_all_effect_time);
            StarMapManager.window.ShowAttributeWindow(true, true);
            StartCoroutine(StarMapManager.window.DelayPlayTween(true));
        }
        else
        {
            StarMapManager.window.ShowAttributeWindow(true,true);
            StarMapManager.window.ShowSelectStarWindow(false);
            // Segments run j to j+1 for j from id to had_active - 1. Example: id 2 and had_active
            // 4 give segments 2→3 and 3→4.
            if (had_active > id)
            {
                int _length = StarMapManager.window.line_show_curve.length;
                float _duration = StarMapManager.window.line_show_curve.keys[_length - 1].time;
                for (int j = id; j < had_active; j++)
                {
                    // 移动粒子效果
                    GameObject _ight = mListStarItem[j].temp_object;
                    Effect _effect = EffectManager.GetInstance().play(1213,
                                                         mListStarItem[j].gameObject,
                                                         _ight,null,null,0);
                    AudioSystem.GetInstance().play(200, 
                        GRoot.GetInstance().BATTLE_SOUND_VOLUMN, AudioSystem.SwitchType.Fade, null);

                    // When starting from the first star, it is activated because no segment leads
                    // into it.
                    if (id == 0)
                    {
                        mListStarItem[id].SetActive();
                    }

                    _effect.effectRoot.transform.parent = up_layer;
                    m_lines_effect.Add(_effect);
                    Effect _iglight = EffectManager.GetInstance().play(1212,
                                                         _ight,
                                                         _ight,null,null,0);
                    float _time = 0;
                    while (_time < _duration)
                    {
                        _time += Time.deltaTime;
                        _ight.transform.position = Vector3.Lerp(mListStarItem[j].transform.position,
                                                      mListStarItem[j+1].transform.position,
                                                      StarMapManager.window.line_show_curve.Evaluate(_time));
                        // The same tracking runs in focus mode, and the first frame enters focus
                        // and zoom if it is not already on.
                        m_pos_offset = GetOffsetWithFocus(mListStarItem[j].transform.parent.localPosition + 
                                                         _ight.transform.localPosition);
                        if (!m_is_focus)
                        {
                            m_is_focus = true;
                            m_scale_offset = 1;
                            SlideLayer();
                        }
                        yield return null;
                    }

                    mListStarItem[j+1].SetActive();
                    // Membership in level_list chooses between two arrival effects and two sounds.
                    // ResourceUIProcess starts only for stars that are not in the list.
                    bool _is_final = FindStarId(level_list, mListStarItem[j+1].starId);
                    EffectManager.GetInstance().play(!_is_final ? 1210 : 1211,
                                                     _ight,
                                                     _ight,null,null,0);
                    _iglight.stop();
                    _iglight = null;
                    if (_is_final == false)
                    {
                        StartCoroutine(StarMapManager.window.ResourceUIProcess(mListStarItem[j+1].starId));
                        AudioSystem.GetInstance().play(202, GRoot.GetInstance().BATTLE_SOUND_VOLUMN, AudioSystem.SwitchType.Fade, null);
                    }
                    else
                    {
                        AudioSystem.GetInstance().play(201, 
                            GRoot.GetInstance().BATTLE_SOUND_VOLUMN, AudioSystem.SwitchType.Fade, null);
                    }
                    int _attribute_type = StarMapManager.GetEffectAttribute(mListStarItem[j+1].starId);
                    GameObject _attribute_label = StarMapManager.window.GetAttributeTypeLabel(_attribute_type);
                    // Flies an effect from the star to its attribute label. OnBulletHitTarget
                    // clears m_bullet_fly_arrow when it arrives or stops, and the loop below polls
                    // for that each frame.
                    EffectManager.GetInstance().play(1217, mListStarItem[j+1].gameObject, _attribute_label,
                                                     OnBulletHitTarget,null,0);
                    m_bullet_fly_arrow = true;
                    while (m_bullet_fly_arrow == true)
                    {
                        yield return null;
                    }
                    EffectManager.GetInstance().play(1220,
                                                 _attribute_label,
                                                 _attribute_label,null,null,0);
                    // The label's tween is played only if it has a TweenCtrl, with the window's
                    // stop handler attached.
                    TweenCtrl _tween_ctrl = _attribute_label.GetComponent<TweenCtrl>();
                    if (null != _tween_ctrl)
                    {
                        _tween_ctrl.delegate_onStopHandle = StarMapManager.window.onStopHandle;
                        _tween_ctrl.Play(TweenCtrl.PlayMode.forward, TweenCtrl.PlayMode.forback);
                    }
                    if (StarMapManager.m_choosed_hero != null)
                    {
                        // Moving the hero's star id forward lets the attribute window show the
                        // newly reached star.
                        StarMapManager.m_choosed_hero.starid = mListStarItem[j+1].starId;
                        StarMapManager.window.ShowAttributeWindow(true,false);
                    }
                    yield return new WaitForSeconds(StarMapManager.window.active_show_time);
                }
            }
            else
            {
                // had_active <= id, e.g. both 0: nothing moves, and only the first star gets the
                // arrival, reward and attribute effects.
                yield return new WaitForSeconds(StarMapManager.window.active_show_time);
                bool _is_final_1 = FindStarId(level_list, mListStarItem[0].starId);
                GameObject _first_object = mListStarItem[0].temp_object;
                EffectManager.GetInstance().play(!_is_final_1 ? 1210 : 1211,
                                                 _first_object,
                                                 _first_object,null,null,0);
                if (_is_final_1 == false)
                {
                    StartCoroutine(StarMapManager.window.ResourceUIProcess(mListStarItem[0].starId));
                    AudioSystem.GetInstance().play(202, GRoot.GetInstance().BATTLE_SOUND_VOLUMN, AudioSystem.SwitchType.Fade, null);
                }
                else
                {
                    AudioSystem.GetInstance().play(201, 
                        GRoot.GetInstance().BATTLE_SOUND_VOLUMN, AudioSystem.SwitchType.Fade, null);
                }

                int _attribute_type_1 = StarMapManager.GetEffectAttribute(mListStarItem[0].starId);
                GameObject _attribute_label_1 = StarMapManager.window.GetAttributeTypeLabel(_attribute_type_1);
                EffectManager.GetInstance().play(1217, mListStarItem[0].gameObject, _attribute_label_1,
                                                 OnBulletHitTarget,null,0);
                m_bullet_fly_arrow = true;

                while (m_bullet_fly_arrow == true)
                {
                    yield return null;
                }

                EffectManager.GetInstance().play(1220,
                                                 _attribute_label_1,
                                                 _attribute_label_1,null,null,0);
                TweenCtrl _tween_ctrl_1 = _attribute_label_1.GetComponent<TweenCtrl>();
                if (null != _tween_ctrl_1)
                {
                    _tween_ctrl_1.delegate_onStopHandle = StarMapManager.window.onStopHandle;
                    _tween_ctrl_1.Play(TweenCtrl.PlayMode.forward, TweenCtrl.PlayMode.forback);
                }
                if (StarMapManager.m_choosed_hero != null)
                {
                    StarMapManager.m_choosed_hero.starid = mListStarItem[0].starId;
                    StarMapManager.window.ShowAttributeWindow(true,false);
                }
            }
        }

        //动画播放完成奖励处理
        //玩家货币处理，体力处理
        TaskManager.PutReward(levelRewards, true, null, "提升星蕴");
        StarMapManager.window.RefreshResourceUI();

        // If a star follows the chosen one, it is selected and focused for the next step.
        // Otherwise the map is complete.
        if (had_active + 1 < mListStarItem.Count)
        {
            StarMapManager.SelectStar(mListStarItem[had_active + 1].starId , mListStarItem[had_active + 1]);
            // 激发下级选择
            mListStarItem[had_active + 1].SetFocus(true);
        }
        else
        {
            // 重新播放全部连线动画
            if (id != 0)
            {
                StarMapManager.SelectStar(0, null);
                // 清理之前的连线
                for (int i = 0; i < m_lines_effect.Count; i++)
                {
                    m_lines_effect[i].stop();
                    m_lines_effect[i] = null;
                }
                m_lines_effect.Clear();
                for (int i = 1; i < mListStarItem.Count; i++)
                {
                    mListStarItem[i - 1].temp_object.transform.position = mListStarItem[i - 1].transform.position;
                    Effect e = EffectManager.GetInstance().play(1213,
                                                            mListStarItem[i - 1].temp_object,
                                                            mListStarItem[i].gameObject,null,null,0);
                    e.effectRoot.transform.parent = up_layer;
                    AudioSystem.GetInstance().play(200, GRoot.GetInstance().BATTLE_SOUND_VOLUMN, AudioSystem.SwitchType.Fade, null);
                    m_lines_effect.Add(e);
                }
                int _length = StarMapManager.window.line_show_curve_all.length;
                float _duration = StarMapManager.window.line_show_curve_all.keys[_length - 1].time;
                // 移动粒子效果
                for (int i = 0; i < mListStarItem.Count - 1; i++)
                {
                    GameObject _ight = mListStarItem[i].temp_object;
                    Effect _effect = EffectManager.GetInstance().play(1213,
                                                        mListStarItem[i].gameObject,
                                                        _ight,null,null,0);
                    AudioSystem.GetInstance().play(200, GRoot.GetInstance().BATTLE_SOUND_VOLUMN, AudioSystem.SwitchType.Fade, null);
                    _effect.effectRoot.transform.parent = up_layer;
                    m_lines_effect.Add(_effect);
                    Effect _iglight = EffectManager.GetInstance().play(1212,
                                                         _ight,
                                                         _ight,null,null,0);
                    float _time = 0;
                    while (_time < _duration)
                    {
                        _time += Time.deltaTime;
                        _ight.transform.position = Vector3.Lerp(mListStarItem[i].transform.position,
                                                      mListStarItem[i+1].transform.position,
                                                      StarMapManager.window.line_show_curve_all.Evaluate(_time));
                        m_pos_offset = GetOffsetWithoutFocus(mListStarItem[i].transform.parent.localPosition + 
                                                             _ight.transform.localPosition);
                        yield return null;
                    }
                    EffectManager.GetInstance().play(1210,
                                                     _ight,
                                                     _ight,null,null,0);
                    AudioSystem.GetInstance().play(201, GRoot.GetInstance().BATTLE_SOUND_VOLUMN, AudioSystem.SwitchType.Fade, null);
                    _iglight.stop();
                    _iglight = null;
                    yield return new WaitForSeconds(StarMapManager.window.active_show_time_all);
                }

                // 隐藏掉升级了的提示
                for (int i = 0; i < mListStarItem.Count; i++)
                {
                    EffectManager.GetInstance().play(1221,
                                                     mListStarItem[i].gameObject,
                                                     mListStarItem[i].gameObject,null,null,0);
                }
                yield return new WaitForSeconds(StarMapManager.window.active_all_effect_time);
            }

            // 升级动画全部结束后，若满级提示满级，没满级提示升级成功
            if (StarMapManager.mMapLevel >= StarMapManager.mTopLevel)
            {
                MsgCenter.ShowMessage(409, OnConfirm);
            }
            else
            {
                MsgCenter.ShowMessage(166, OnConfirm);
            }

        }
        // 播出属性动画
        StarMapManager.window.Refresh();
        ButtonAgent.enable_press = true;
        GRoot.GetInstance().isIdle = true;
        yield break;
    }

    /// <summary>
    /// Linear search: true when id appears anywhere in list, and false for an empty list.
    /// </summary>
    private bool FindStarId(List<int> list, int id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Buttons 1 and 3 go to the hero detail window, and any other button moves to the next map
    /// level. The return value is always true.
    /// </summary>
    bool OnConfirm(int btnID)
    {
        if (btnID == 1 || btnID == 3)
        {
            // 跳转至星盘星魂界面
            HeroDetailWindow.SelectSkillTab(false);
            // The existing hero detail window is reused only if it shows the same hero and can be
            // returned to. Otherwise a new one is opened going forward.
            if (HeroDetailWindow.s_CurrentHeroInfo != StarMapManager.m_choosed_hero.heroInfo
                || !WindowActor.GetInstance().TryBackToWindow("HeroDetailWindow", -1)) // 切换了英雄或无法直接返回
            {
                HeroDetailWindow.ShowHeroDetail(StarMapManager.m_choosed_hero, WindowActor.JumpType.forward);
            }
        }
        else
        {
            // Example: mMapLevel 0 becomes 1 and map_id becomes 2, so the prefab UI_Starmap_2 is
            // added and page index 1 is shown. The title key is 122000 plus map_id.
            if (StarMapManager.mMapLevel + 1 < StarMapManager.mMaxLevel)
            {
                StarMapManager.mMapLevel++;
                int map_id = StarMapManager.mMapLevel + 1;
                StarMapManager.window.mapPage.mIsFbUIScroll = false;
                StarMapManager.window.mapPage.mIsBiogUIScroll = false;
                StarMapManager.window.mapPage.addItem(UILayout.UIPrefabPath + "UI_Starmap_" + map_id);
                StarMapManager.window.mapPage.EnableDrag();
                StarMapManager.window.mapPage.showPage(map_id - 1, false);
                StarMapManager.window.label_star_layer_title.text = TableManager.GetInstance().GetData<Dictionary>(122000 + map_id).value;
                
                // Only the left button is shown, because the newly added page is the last one.
                StarMapManager.window.leftBt.gameObject.SetActive(true);
                StarMapManager.window.rightBt.gameObject.SetActive(false);
                StarMapManager.window.center_children.enabled = true;

                StarMapManager.window.ShowAttributeWindow(false,false);
            }
            else
            {
                // At the last level no next map is added, and the fast-light button is hidden.
                StarMapManager.window.Button_FastLight.gameObject.SetActive(false);
            }
        }
        return true;
    }
    /// <summary>
    /// Set to true before each wait in LevelUpProcess and cleared by OnBulletHitTarget.
    /// </summary>
    bool m_bullet_fly_arrow = true;
    public void OnBulletHitTarget(Effect.EventType eventType, Effect effect, GameObject from)
    {
        // Both arrival and stop end the wait, so the coroutine resumes even if the effect stops
        // before reaching the label.
        if (eventType == Effect.EventType.Arrive || eventType == Effect.EventType.Stop)
        {
            m_bullet_fly_arrow = false; 
        }
    }
}
