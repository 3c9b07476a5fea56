/*
 * Turns a tap on the scene into a click (the instance is the first one awake). A press and release of
 * the mouse within DragPixels is a click: the ray from the main camera through it goes first to the
 * Clickable layer, whose Clickable hands the click to its ClickableObject; missing that, a hit on the
 * Walkable layer goes to every ground listener. ListenClickGround returns the listener, the handle
 * UnlistenClickGround takes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClickManager : MonoBehaviour
{
    public delegate void ClickGroundDelegate(RaycastHit hit);

    const float DragPixels = 10f, RayLength = 1000f;

    public static ClickManager Instance { get; private set; }

    readonly List<ClickGroundDelegate> groundListeners = new List<ClickGroundDelegate>();
    Vector3 downPosition;
    bool pressed;

    void Awake()
    {
        if (Instance == null) Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    public ClickGroundDelegate ListenClickGround(ClickGroundDelegate listener)
    {
        groundListeners.Add(listener);
        return listener;
    }

    public void UnlistenClickGround(ClickGroundDelegate listener) => groundListeners.Remove(listener);

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) { pressed = true; downPosition = Input.mousePosition; }
        if (!Input.GetMouseButtonUp(0) || !pressed) return;
        pressed = false;
        if ((Input.mousePosition - downPosition).magnitude <= DragPixels) Click(Input.mousePosition);
    }

    void Click(Vector3 screenPosition)
    {
        var camera = Camera.main;
        if (camera == null) return;
        var ray = camera.ScreenPointToRay(screenPosition);
        if (Physics.Raycast(ray, out RaycastHit hit, RayLength, 1 << GameLayers.Clickable))
        {
            var clickable = hit.collider.GetComponent<Clickable>();
            if (clickable != null && clickable.Owner != null) { clickable.Owner.OnClick(); return; }
        }
        if (!Physics.Raycast(ray, out hit, RayLength, 1 << GameLayers.Walkable)) return;
        foreach (var listener in groundListeners.ToArray()) listener(hit);
    }
}
