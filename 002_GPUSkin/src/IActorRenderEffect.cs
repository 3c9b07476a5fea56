/*
 * Actor render effect kinds, and an interface to query an effect's kind, update it or stop it.
 */
using UnityEngine;
using SrpEngine;

public enum ActoRenderEffectType
{
    DissolveEffect,
    FadeEffect,
    BlinkEffect,
}

public interface IActorRenderEffect
{
    ActoRenderEffectType GetEffectType();
    void StopEffect();
    void UpdateEffect();
}
