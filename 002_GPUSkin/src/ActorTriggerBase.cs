/*
 * Base of the serialisable actor triggers: a subclass reacts in OnEventTriggered when an actor
 * event fires from source toward target in the given animator state.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class ActorTriggerBase
{
    protected virtual void OnEventTriggered(Transform source, Transform target, AnimatorStateInfo stateInfo)
    {
    }
}
