/*
 * Runs the head-up display over one actor: name label, one of two blood bars, boss mark, skill
 * slash effects, a row of buff icons and a set of state effects. initBlood has to run before init
 * and CurBlood, since both use the bar it picks. Buff icons are HeadBuffItem children of
 * buffMount, each holding a slot index; positions come from widths cached per slot, and the row
 * scrolls left once more than MAX_DISPLAY are shown. State effects are children of stateMount
 * named by their id, with one kept active.
 */
using UnityEngine;

public class HeadInfo : MonoBehaviour {

    public float mCurBlood;
    public UILabel nameLb;
    public UIBlood bloodSd1;
    public UIBlood bloodSd2;
    public GameObject bossMark;
    public GameObject effect_warning;
    public GameObject[] effect_ending_skill;
    public GameObject[] effect_trans_skill;
    private string curName=string.Empty;
    private ActorDummy mActor;
    private bool isMonster;
    private bool isPet;
    private UIBlood mBlood;
    private Transform[] bips=new Transform[2];
    private int displayCount;
    /// <summary>
    /// Width of each visible slot, filled through setBuffW; sized from MAX_DISPLAY when the
    /// instance is built.
    /// </summary>
    private float[] itemWidths=new float[MAX_DISPLAY];
    public static int MAX_DISPLAY=4;
    public GameObject buffPrefab;
    public Transform buffMount;
    public Transform stateMount;
    private Effect curState;
    void Awake() {
        nameLb.text=curName;
    }
    /// <summary>
    /// Picks the bar only on the first call: on cross and sky lines with a line id above 1,
    /// non-boss actors use the second bar, and every other case uses the first; the unused one is
    /// hidden. Later calls only re-init values.
    /// </summary>
    public void initBlood(float cur,float max,bool enmeyBlood,bool isboss){
        if(null==mBlood) {
            if(CurLineMode.LINE_CROSS ==GGameLogic.line || CurLineMode.LINE_SKY ==GGameLogic.line) {
                if(DataManager.Instance.mSkyData.mCurLineData.lineid>1 && !isboss) {
                    bloodSd1.gameObject.SetActive(false);   
                    mBlood=bloodSd2;
                } else{
                    bloodSd2.gameObject.SetActive(false);
                    mBlood=bloodSd1;
                }
            } else{
                bloodSd2.gameObject.SetActive(false);
                mBlood=bloodSd1;
            }
        }
        mBlood.init(cur,max,enmeyBlood);
    }
    public float MaxMBlood
    {
        set
        {
        }
    }
    public float CurMBlood
    {
        set
        {
        }
    }
    
    public string PlayerName
    {
        set
        {
            if(curName==value) {
                return;
            }
            curName=value;
            nameLb.text=curName;
        }
    }

    public float CurBlood
    {
        set
        {
            mCurBlood=value;
            mBlood.CurHp=mCurBlood;
        }
    }
    
    // Under the names the social player uses: its blood, its magic, its name.
    public float mHp { set { CurBlood = value; } }
    public float mMp { set { CurMBlood = value; } }
    public string mActorName { set { PlayerName = value; } }
    // The bar's cap is given to initBlood; this keeps the actor's max hp as it was handed on.
    public float mMaxHp;

    public void init(ActorDummy actor)
    {
        mActor=actor;
        isMonster=actor.IsMonster();
        isPet=actor._Data.IsType(ActorType.Pet);
        bool active=GGameLogic.line !=CurLineMode.LINE_SLEEP;
        nameLb.color=active?Color.white:new Color(1,1,1,0.5f);
        // The name label is active only off the sleep line; on the sleep line it stays hidden.
        nameLb.gameObject.SetActive(active);
        mBlood.gameObject.SetActive(isMonster||isPet);
        if(isMonster ||isPet) {
            actor._Data.addPropertyEvent+=onDataChanged;  
        } else{
            // Without a bar, the buff and state mounts move down by the bar's height so no gap is
            // left where it would be.
            float bhh=mBlood.fore.height;
            Vector3 pos=buffMount.localPosition;
            pos.y=pos.y-bhh;
            buffMount.localPosition=pos;
            pos=stateMount.localPosition;
            pos.y=pos.y-bhh;
            stateMount.localPosition=pos;
        }
        // Compares exact types, so only a MonsterDummy itself, not a subclass, can show the mark,
        // and only when its config type is above 0.
        if(actor.GetType()==typeof(MonsterDummy)) {
            bossMark.SetActive(isMonster &&((MonsterDummy)actor).mConfig.type>0);
        } else{
            bossMark.SetActive(false);
        }
        bips[0]=GHelper.getSubGameObjectByPath(actor.mSoldiers[0],"Bip001 Head").transform;
        // The second head bone is found only for transformable actors; resetTarget(1) relies on
        // it.
        if(actor._Data.ActorTransforable()) {
            bips[1]=GHelper.getSubGameObjectByPath(actor.mSoldiers[1],"Bip001 Head").transform;
        }
        UIFollowTarget uIFollow=GetComponent<UIFollowTarget>();
        uIFollow.target=bips[0];
        // Off LINE_ONE the display starts hidden unless the battle is already in the Fighting
        // state.
        if(GGameLogic.line !=CurLineMode.LINE_ONE &&
            BattleSceneManager.GetInstance().mCurBattleState !=BattleState.Fighting) {
            show(false);
        }
    }
    /// <summary>
    /// Follows a bare transform's head bone and shows at once; it binds no actor, which close
    /// needs.
    /// </summary>
    public void init(Transform tranm)
    {
        UIFollowTarget uIFollow=GetComponent<UIFollowTarget>();
        uIFollow.target=GHelper.getSubGameObjectByPath(tranm.gameObject,"Bip001 Head").transform;
        show(true);
    }
    public void resetTarget(int form){
        UIFollowTarget uIFollow=GetComponent<UIFollowTarget>();
        uIFollow.target=bips[form];
    }
    public void show(bool act) {
        gameObject.SetActive(act);
    }
    /// <summary>
    /// Ignores which property changed and re-reads hp and mp from the actor.
    /// </summary>
    void onDataChanged(int key, object value)
    {
        CurBlood=(float)mActor._Data.GetHp();
        CurMBlood=(float)mActor._Data.GetMp();
    }
    /// <summary>
    /// Undoes init(ActorDummy): drops the property subscription and references, then the manager
    /// only deactivates the object.
    /// </summary>
    public void close() {
        mActor._Data.addPropertyEvent-=onDataChanged;
        UIFollowTarget uIFollow=GetComponent<UIFollowTarget>();
        uIFollow.target=null;
        mActor=null;
        bips[0]=null;
        bips[1]=null;
        HeadInfoManager.Instance.recycle(this);
    }
    /// <summary>
    /// form picks the first or second effect of each pair; the active state effect is hidden while
    /// a slash effect shows, and HideSlashInfo restores it.
    /// </summary>
    public void ShowSlashInfo(int index, int form)
    {
        if(curState!=null && null!=curState.mObject) {
            curState.mObject.SetActive(false);
        }
        if(index==SkillManager.LASTSLASH)
        {
            effect_ending_skill[form].SetActive(true);
        }
        if (index == SkillManager.TRANSSLASH)
        {
            effect_trans_skill[form].SetActive(true);
        }
    }
    public void HideSlashInfo()
    {
        if(curState!=null && null!=curState.mObject) {
            curState.mObject.SetActive(true);
        }
        effect_ending_skill[0].SetActive(false);
        effect_ending_skill[1].SetActive(false);
        effect_trans_skill[0].SetActive(false);
        effect_trans_skill[1].SetActive(false);
    }
    /// <summary>
    /// A buff already shown only gets its level updated; a new one takes the next slot number, so
    /// with four shown the fifth gets slot 4 and scrolls the row on Start.
    /// </summary>
    public void addBuff(int buffid,int bufftp,int bufflv) {
        if(null==buffMount) {
            return;
        }
        HeadBuffItem hbi=findBuff(buffid);
        if(hbi!=null) {
            hbi.Lv=bufflv;
        } else{
            GameObject itemgo=Instantiate(buffPrefab) as GameObject;
            itemgo.transform.parent=buffMount;
            hbi=itemgo.GetComponent<HeadBuffItem>();
            hbi.init(this,displayCount++,buffid,bufftp,bufflv);
            centerBuf(hbi.ItemWidth);
        }
    }
    /// <summary>
    /// Shifts the mount so the row is centred, counting at most MAX_DISPLAY icons of the given
    /// width: 3 icons of 30 give x = (1-3)*30/2 = -30.
    /// </summary>
    private void centerBuf(float width)
    {  
        int dc=displayCount > MAX_DISPLAY ? MAX_DISPLAY : displayCount;
        Vector3 pos=buffMount.localPosition;
        pos.x = (1- dc) * width/ 2;
        buffMount.localPosition=pos;
    }
    /// <summary>
    /// Slots outside the visible range, including negative scrolled-off ones, store no width.
    /// </summary>
    public void setBuffW(int idx, float width) {
        if(idx < 0 || idx >= MAX_DISPLAY) {
            return;
        }
        itemWidths[idx]=width;
    }
    /// <summary>
    /// Sums the widths of the slots before this one, capped at MAX_DISPLAY: slot 2 with 30-wide
    /// icons gets 60. A negative slot sits one icon width left of the row start.
    /// </summary>
    public float getBuffPos(HeadBuffItem hbi) {
        int dc=hbi.Index <= MAX_DISPLAY ? hbi.Index : MAX_DISPLAY;
        if(dc < 0) {
            return -hbi.ItemWidth;
        }
        float len = 0f;
        for(int i=0; i < dc; i++) {
            len+=itemWidths[i];
        }
        return len;
    }
    /// <summary>
    /// All indexes are lowered before any item repositions, because the Index setter refreshes the
    /// itemWidths that getBuffPos sums. Slot 0 becomes -1, slides off left and hides itself when
    /// its slide ends.
    /// </summary>
    public void leftBuff() {
        for(int i=0,icnt=buffMount.childCount;i < icnt;i++) {
            HeadBuffItem hbi=buffMount.GetChild(i).GetComponent<HeadBuffItem>();
            hbi.Index-=1;
        }
        for(int i=0,icnt=buffMount.childCount;i < icnt;i++) {
            HeadBuffItem hbi=buffMount.GetChild(i).GetComponent<HeadBuffItem>();
            hbi.reposition();
        }
        displayCount--;
    }
    /// <summary>
    /// Only items after idx move, since only their position sums include slot idx.
    /// </summary>
    public void reposeItem(int idx) {
        if(idx < 0) {
            return;
        }
        for(int i=0,icnt=buffMount.childCount;i < icnt;i++) {
            HeadBuffItem hbi=buffMount.GetChild(i).GetComponent<HeadBuffItem>();
            if(hbi.Index <= idx) {
                continue;
            }
            hbi.reposition();
        }
    }
    HeadBuffItem findBuff(int buffindex) {
        for(int i=0,icnt=buffMount.childCount;i < icnt;i++) {
            HeadBuffItem hbi=buffMount.GetChild(i).GetComponent<HeadBuffItem>();
            if(hbi.ItemIndex==buffindex) {
                return hbi;
            }
        }
        return null;
    }
    /// <summary>
    /// First item scrolled off the left of the row, if any.
    /// </summary>
    HeadBuffItem findHideBuff() {
        for(int i=0,icnt=buffMount.childCount;i < icnt;i++) {
            HeadBuffItem hbi=buffMount.GetChild(i).GetComponent<HeadBuffItem>();
            if(hbi.Index < 0) {
                return hbi;
            }
        }
        return null;
    }
    /// <summary>
    /// With no scrolled-off item, later items move down one slot and the row shrinks. With one,
    /// earlier items move up one slot, so the item at -1 returns at slot 0 and the row stays full:
    /// slots -1,0,1,2,3 minus slot 1 give 0,1,2,3. The removed item still repositions before it is
    /// destroyed.
    /// </summary>
    public void removeBuff(int buffid) {
        if(null==buffMount) {
            return;
        }
        HeadBuffItem hbi=findBuff(buffid);
        if(hbi==null) {
            return;
        }
        HeadBuffItem hide=findHideBuff();
        if(hide==null) {
            for(int i=0,icnt=buffMount.childCount;i < icnt;i++) {
                HeadBuffItem thbi=buffMount.GetChild(i).GetComponent<HeadBuffItem>();
                if(thbi.Index > hbi.Index) {
                    thbi.Index-=1;
                }
            }
            displayCount--;
            centerBuf(hbi.ItemWidth);
        } else {
            for(int i=0,icnt=buffMount.childCount;i < icnt;i++) {
                HeadBuffItem thbi=buffMount.GetChild(i).GetComponent<HeadBuffItem>();
                if(thbi.Index < hbi.Index) {
                    thbi.Index+=1;
                }
            }
        }
        for(int i=0,icnt=buffMount.childCount;i < icnt;i++) {
            HeadBuffItem thbi=buffMount.GetChild(i).GetComponent<HeadBuffItem>();
            thbi.reposition();
        }
        DestroyImmediate(hbi.gameObject);
    }
    /// <summary>
    /// Activates the child named after the id and hides every other; children before the match are
    /// hidden during the search, and those after it in the inner loop. With no match, all are
    /// hidden and the effect is played fresh under stateMount.
    /// </summary>
    public void setState(int statid) {
        string callname=statid.ToString();
        for(int i=0,icnt=stateMount.childCount;i < icnt;i++) {
            Transform tr=stateMount.GetChild(i);
            if(tr.name==callname) {
                callname=null;
                tr.gameObject.SetActive(true);
                curState=tr.GetComponent<FxController>().PrefabEffect;
                for(i++;i < icnt;i++) {
                    stateMount.GetChild(i).gameObject.SetActive(false);
                }
                return;
            } else {
                tr.gameObject.SetActive(false);
            }
        }
        if(callname!=null) {
            curState=EffectManager.Instance.play(statid,null,stateMount.gameObject,onStateEffectCallback);
        }
    }
    /// <summary>
    /// Names the spawned object after its type id at play time, which is what the name lookups in
    /// setState and removeState match against.
    /// </summary>
    private void onStateEffectCallback(Effect.EventType type,Effect effect,GameObject root)
    {
        if(type!=Effect.EventType.Play) {
            return;
        }
        effect.mObject.name=effect.typeId.ToString();
    }
    /// <summary>
    /// If the removed state was showing, the previous sibling takes over, or the next when it was
    /// first; with no sibling curState is cleared.
    /// </summary>
    public void removeState(int statid) {
        string callname=statid.ToString();
        for(int i=0,icnt=stateMount.childCount;i < icnt;i++) {
            Transform tr=stateMount.GetChild(i);
            if(tr.name==callname) {
                if(tr.gameObject.activeSelf) {
                    if(i > 0) {
                        GameObject tgo=stateMount.GetChild(i-1).gameObject;
                        tgo.SetActive(true);
                        curState=tgo.GetComponent<FxController>().PrefabEffect;
                    } else if(i < icnt-1) {
                        GameObject tgo=stateMount.GetChild(i+1).gameObject;
                        tgo.SetActive(true);
                        curState=tgo.GetComponent<FxController>().PrefabEffect;
                    }else{
                        curState=null;
                    }
                }
                DestroyImmediate(tr.gameObject);
                return;
            } 
        }
    }
    public void SetNameColor(Color col)
    {
        nameLb.color=col;
    }

}
