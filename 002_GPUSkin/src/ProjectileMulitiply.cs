/*
 * Plays every configured ProjectileObject from this object's position at once and moves them
 * toward the target each frame. The hit callback fires once, when the first part stops playing,
 * and the completion callback fires once every part has stopped. The stored completion callback
 * also acts as the busy flag: it is non-null only while a run is in progress.
 */
using UnityEngine;

using System;
using Nirvana;

public sealed class ProjectileMulitiply : Projectile
{
    public override void Play(Vector3 sourceScale, Transform target, int layer, Action hited, Action complete)
    {
        // A Play call during an active run doesn't restart it; the new caller's completion runs
        // immediately.
        if (this.complete != null)
        {
            complete();
            return;
        }

        this.target = target; this.hited = hited; this.complete = complete;

        foreach (ProjectileObject i in projectileObjects)
        {
            i.Play(sourceScale, transform.position, layer);
        }
    }

    public void Update()
    {
        if (this.complete == null)
        {
            return;
        }

        // If the target is gone, parts keep heading to its last known position.
        if (this.target != null)
        {
            this.targetPosition = this.target.position;
        }

        bool complete = true;

        foreach (ProjectileObject i in projectileObjects)
        {
            i.Update(this.targetPosition);

            if (i.Playing)
            {
                complete = false;
            }
            else if (this.hited != null)
            {
               // Cleared after its first call, so hit fires once per run rather than once per
               // part.
               this.hited(); this.hited = null;
            }
        }
        
        if (complete)
        {
            this.complete(); this.complete = null;
        }
    }

    [SerializeField]
    private ProjectileObject[] projectileObjects;

    private Transform target;
    private Vector3 targetPosition;

    private Action hited;
    private Action complete;
}
