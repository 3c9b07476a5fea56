/*
 * GetOrAddComponent and HasComponent for GameObjects and Components.
 */
using UnityEngine;

public static class GameObjectExtension
{
    public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
    {
        var component = gameObject.GetComponent<T>();
        // Adds a component only when GetComponent finds none of type T, so repeated calls return
        // the same instance.
        return null != component ? component : gameObject.AddComponent<T>();
    }

    public static T GetOrAddComponent<T>(this Component component) where T : Component
    {
        // Looks on the component's own GameObject, so the caller itself is returned when it
        // already is a T.
        return component.gameObject.GetOrAddComponent<T>();
    }

    public static bool HasComponent<T>(this GameObject gameObject) where T : Component
    {
        return null != gameObject.GetComponent<T>();
    }
}
