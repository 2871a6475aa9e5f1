/*
 * Animates one evaluate item. It fades its children over tweenTime, and at 70% of that time it
 * either spawns effects that fly toward target or, if target's parent is inactive or the function
 * is locked, adds the count straight to ComboData's score. Update destroys the item after
 * tweenTime of unscaled time.
 */
using UnityEngine;
using System.Collections;

public class ComboItem : MonoBehaviour
{
    public  float       tweenTime;
	public	Transform	target;
    public  ComboData.EvaluateItem eItem;

    private float m_timer;
    
    IEnumerator Start()
    {
        ACManager.Instance.Play(null, "evaluate.alpha", tweenTime, gameObject, Vector3.one, Vector3.zero,
                    global::ACTween.TweenType.alpha_children, true, ACTween.PlayMode.Once, TimeManager.TimeType.real_time, null);

        yield return StartCoroutine(GHelper.WaitForRealSeconds(tweenTime * 0.7f));
        if (target.parent.gameObject.activeSelf && PlayerManager.GetInstance().HasAnyFunc((uint)FuncTypes.BallSlashAttack))
        {
            // Spawns count + 3 effects, each configured in onEffectCallback when it starts
            // playing.
            for (int j = 0; j < eItem.count + 3; j++)
            {
                EffectManager.Instance.play(1151, null, transform.parent.gameObject, onEffectCallback);
            }
        }
        else
        {
            DataManager.Instance.comboData.addEvaluateScore(eItem.count);
        }
        EffectManager.Instance.play(1150, null, transform.parent.gameObject);
    }

    private void onEffectCallback(Effect.EventType eType, Effect e, GameObject parent)
    {
        if (eType != Effect.EventType.Play)
        {
            return;
        }
        RandomMove t_rMove = e.m_follower.AddComponent<RandomMove>();
        t_rMove.target = target;
        // score drops once per started effect: with a score of 2, the first two effects get speed
        // type 1 and the rest get 0.
        t_rMove.m_speedType = (eItem.score-- <= 0 ? 0 : 1);
    }

    void Update()
    {
        m_timer += Time.unscaledDeltaTime;
        if (m_timer >= tweenTime)
            Destroy(gameObject);
    }
}
