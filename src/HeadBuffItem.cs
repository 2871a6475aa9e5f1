/*
 * Drives one buff icon in a HeadInfo buff row. init records the icon's slot index, reports its
 * width to HeadInfo and gets a target x back. Start places the icon, plays its effect and, when
 * the slot is at or past HeadInfo.MAX_DISPLAY, has HeadInfo shift the whole row left. Update
 * slides the icon to its target and then disables itself; HeadInfo later changes Index and calls
 * reposition to start a new slide.
 */
using UnityEngine;

public class HeadBuffItem : MonoBehaviour {
    public UILabel levelLb;
    private HeadInfo headInfo;
    private Transform tran;
    private int index;
    private int buffIndex;
    private int buffType;
    private float time;
    private float pos;
    private float width;
    public float duration=0.5f;
    public float iconWidth=30f;
    private void Start () {
        tran=transform;
        tran.localScale=Vector3.one;
        tran.localPosition=new Vector3(pos,0,0);
        EffectManager.Instance.play(buffType,null,gameObject);
        if(index>=HeadInfo.MAX_DISPLAY) {
            headInfo.leftBuff();
        }
    }
    /// <summary>
    /// Must run before Start, which uses the values set here; bufftp is returned as ItemIndex and
    /// bufftype is the effect Start plays.
    /// </summary>
    public void init(HeadInfo hi,int indx,int bufftp,int bufftype,int bufflv){
        index=indx;
        headInfo=hi;
        buffType=bufftype;
        buffIndex=bufftp;
        if(bufflv==0) {
            levelLb.gameObject.SetActive(false);
            width=iconWidth;
        } else {
            levelLb.text=string.Format("x{0}",bufflv);
            width=iconWidth;
        }
        headInfo.setBuffW(index,width);
        pos=headInfo.getBuffPos(this);
        enabled=true;
    }
    // Update is called once per frame
    void Update () {
        Vector3 lp=tran.localPosition;
        // Each frame moves a growing share of the remaining gap, with unscaled time so timeScale
        // doesn't affect it; with duration 0.5, at time 0.25 it covers half of what is left.
        if(time < duration) {
            time+=Time.unscaledDeltaTime;
            lp.x += time / duration * (pos-lp.x);
        } else {
            lp.x=pos;
            enabled=false;
            if(index<0) {
                gameObject.SetActive(false);
            }
        }
        tran.localPosition=lp;
    }
    void OnDestroy()
    {
        headInfo=null;
    }
    public int Index {
        get {
            return index;
        }
        set {
            index=value;
            if(index >= 0) {
                gameObject.SetActive(true);
            }
            headInfo.setBuffW(index,width);
        }
    }
    public void reposition()
    {
        time=0;
        pos=headInfo.getBuffPos(this);
        enabled=true;
    }
    public float ItemWidth
    {
        get
        {
            return width;
        }
    }
    public int ItemIndex
    {
        get
        {
            return buffIndex;
        }
    }
    public int Lv
    {
        set
        {
            levelLb.text=string.Format("x{0}",value);
            float tw=iconWidth;
            if(tw!=width){
                width=tw;
                headInfo.setBuffW(index,width);
                headInfo.reposeItem(index);
            }
        }
    }
}
