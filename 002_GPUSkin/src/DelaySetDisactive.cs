/*
 * Deactivates its GameObject delayTime seconds after each enable. Re-enabling restarts the
 * countdown because the previous coroutine is stopped first.
 */
using UnityEngine;
using System.Collections;

public class DelaySetDisactive : MonoBehaviour
{
    [Tooltip("延迟时间")]
    public float delayTime = 5.0f;
    
    void OnEnable()
    {
        StopCoroutine("DelayDisEnable");
        StartCoroutine("DelayDisEnable");
    }

    IEnumerator DelayDisEnable()
    {
        yield return new WaitForSeconds(delayTime);
        gameObject.SetActive(false);
    }

}            
