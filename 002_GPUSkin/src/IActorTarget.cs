/*
 * Exposes a Transform that implementers provide as their Target.
 */
using UnityEngine;

public interface IActorTarget
{
    Transform Target { get; }
}
