/*
 * One part of a projectile: Play puts the object at the start position with the source scale and
 * layer and shows it; each Update moves it toward the target at speed, and on arrival it is hidden
 * and Playing turns false.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class ProjectileObject
{
    [SerializeField]
    private GameObject gameObject;
    [SerializeField]
    private float speed = 10f;

    public bool Playing { get; private set; }

    public void Play(Vector3 sourceScale, Vector3 position, int layer)
    {
        var transform = gameObject.transform;
        transform.position = position;
        transform.localScale = sourceScale;
        foreach (var child in gameObject.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = layer;
        }
        gameObject.SetActive(true);
        Playing = true;
    }

    public void Update(Vector3 targetPosition)
    {
        if (!Playing)
        {
            return;
        }

        var transform = gameObject.transform;
        var offset = targetPosition - transform.position;
        if (offset != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(offset);
        }
        float step = speed * Time.deltaTime;
        if (offset.magnitude > step)
        {
            transform.position += offset.normalized * step;
        }
        else
        {
            transform.position = targetPosition;
            Playing = false;
            gameObject.SetActive(false);
        }
    }
}
