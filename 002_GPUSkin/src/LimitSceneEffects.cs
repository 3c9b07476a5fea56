/*
 * Holds a serialized array of effect objects and a layer field; its update and callback methods
 * have empty bodies.
 */
using SrpEngine.Components;
using UnityEngine;

[ExecuteInEditMode]
public class LimitSceneEffects : MonoBehaviour
{
    [SerializeField]
    GameObject[] effects;
    int curLayer;

    private void OnTransformParentChanged()
    {

    }

    void Update()
    {
    }

    void CheckEffects()
    {
    }

    void ShowEffects()
    {
    }
}
