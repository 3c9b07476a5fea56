/*
 * Forwards each 2D trigger entry to triggerenter with the entering collider's GameObject, if a
 * handler is set.
 */
using UnityEngine;

public class ListenTrigger : MonoBehaviour
{
    public delegate void TriggerEnterDelegate (GameObject gameObject);
    public TriggerEnterDelegate triggerenter;

    void OnTriggerEnter2D (Collider2D coll)
    {
        if (triggerenter != null)
        {
            triggerenter (coll.gameObject);
        }
    }
}
