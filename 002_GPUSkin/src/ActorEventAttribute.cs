/*
 * A PropertyAttribute with no data; it only marks the field it is placed on.
 */
using UnityEngine;

public sealed class ActorEventAttribute : PropertyAttribute
{
    public ActorEventAttribute()
    {
    }
}
