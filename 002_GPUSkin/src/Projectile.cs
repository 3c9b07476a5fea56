/*
 * Base for projectiles that are started by Play and report hits and completion through callbacks.
 */
using UnityEngine;

using System;

public abstract class Projectile : MonoBehaviour
{
    public abstract void Play(Vector3 sourceScale, Transform target, int layer, Action hited, Action complete);
}
