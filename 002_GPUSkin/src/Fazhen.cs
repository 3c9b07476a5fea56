/*
 * A ground circle (a skill's warning area): SetSize scales it to size.x by size.y on the ground,
 * SetRotateY turns it round Y, and Play(duration, delay) shows its renderers after delay seconds for
 * duration seconds, then hides the object.
 */
using UnityEngine;

public class Fazhen : MonoBehaviour
{
    float duration, delay, elapsed;
    bool playing;

    public void SetSize(Vector2 size) => transform.localScale = new Vector3(size.x, 1f, size.y);
    public void SetRotateY(float y) => transform.localEulerAngles = new Vector3(0f, y, 0f);

    public void Play(float duration, float delay)
    {
        this.duration = duration;
        this.delay = delay;
        elapsed = 0f;
        playing = true;
        gameObject.SetActive(true);
        Show(delay <= 0f);
    }

    void Show(bool visible)
    {
        foreach (var r in GetComponentsInChildren<Renderer>()) r.enabled = visible;
    }

    void Update()
    {
        if (!playing) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (elapsed < delay + duration) { Show(true); return; }
        playing = false;
        gameObject.SetActive(false);
    }
}
