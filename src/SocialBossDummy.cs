/*
 * Represents a single boss actor that registers itself in the static Instance while it exists and
 * clears it on destroy. It sets up only animator slot 0, without root motion, and its per-frame
 * Update does nothing. A hit spawns an effect at the configured pivot point and plays a sound, and
 * hit events are forwarded to the social boss battle controller. Its enemies are the hero
 * manager's player list, and it has no friends.
 */
using System.Collections.Generic;

public class SocialBossDummy : ActorDummy
{
    public static SocialBossDummy Instance;

    public UnityEngine.Transform SpawnPosition;     //出生位置
    public UnityEngine.Transform BornPoint;         //出生点
    public UnityEngine.Transform boss_camera_idle;
    public UnityEngine.Transform boss_camera_battle;

    protected GameDefines.PrivotPoint mPrivotPoint = GameDefines.PrivotPoint.Head;
    public GameDefines.PrivotPoint PrivotPoint
    {
        set
        {
            mPrivotPoint = value;
        }
        get
        {
            return mPrivotPoint;
        }
    }

    // Effects on the boss mount at its pivot point.
    public int camp { get { return (int)mPrivotPoint; } }
    public bool is_die { get { return isDie; } }

    public void ResetTransform()
    {
        // The local transform is reset after parenting, so the boss sits exactly on the new parent
        // with unit scale.
        transform.localPosition = UnityEngine.Vector3.zero;
        transform.localRotation = UnityEngine.Quaternion.identity;
        transform.localScale = UnityEngine.Vector3.one;
    }

    public void SetParent(UnityEngine.Transform p)
    {
        transform.parent = p;

        ResetTransform();
    }

    protected override void Start()
    {
        Instance = this;

        // Only slot 0 is filled, and it gets its ActorState built on the same animator.
        mAnimations[0] = GetComponent<UnityEngine.Animator>();
        mAnimations[0].applyRootMotion = false;
        mActorState[0] = new ActorState(mAnimations[0], this);
    }

    // Update is called once per frame
    protected override void Update()
    {

    }

    protected void OnDestroy()
    {
        Instance = null;
    }

    public void BeHit()
    {
        CreateEffectOnPoint(401001, mPrivotPoint);

        AudioSystem.Instance.play(531, null, AudioSystem.SwitchType.Fade, null);
    }

    public void BossDieEnd()
    {
        PlayAnimation("Die02", false, null);
        mbIsDie = true;
    }

    private void OnQTESettlement()
    {

    }

    private void OnCreateEffect(int id)
    {
        // New effects are parented to the first child and added to this actor's effects.
        UnityEngine.Transform parent = transform.GetChild(0);

        AddEffect(EffectManager.Instance.play(id, gameObject, parent.gameObject, OnEffectCallBack));
    }

    private void OnHitEvent()
    {
        SocialBossBattleCtrl.GetSocialBattleInstance().BossAttackHit();
    }

    // 敌方列表
    public override List<ActorDummy> GetEnemyList()
    {
        return HeroManager.GetInstance().mPlayerList;
    }

    // 队友列表
    public override List<ActorDummy> GetFriendList()
    {
        // A new empty list is returned on each call, so the boss never has allies.
        return new List<ActorDummy>();
    }

    public override bool IsMonster()
    {
        return true;
    }
}
