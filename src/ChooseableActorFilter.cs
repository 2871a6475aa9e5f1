/*
 * Keeps actors that the choosing arena role reports as choosable, leaving the decision to the
 * role's IsHeroChoseable.
 */
using UnityEngine;

public class ChooseableActorFilter : Filter<ActorData>
{
    private ArenaProcessManager.Role m_choosingActor;

    public ChooseableActorFilter(ArenaProcessManager.Role choosingActor)
    {
        ChoosingActor = choosingActor;
    }

    public ArenaProcessManager.Role ChoosingActor
    {
        get
        {
            return m_choosingActor;
        }
        set
        {
            m_choosingActor = value;
        }
    }

    public override bool FilterTarget(ActorData v)
    {
        // With no role set or a null actor nothing passes, so IsHeroChoseable is never called with
        // null.
        if (ChoosingActor == null || v == null)
        {
            return false;
        }
        return ChoosingActor.IsHeroChoseable(v);
    }
}
