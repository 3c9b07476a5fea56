/*
 * Holds Renderer and Transform references, serialized but hidden from the Inspector. Nothing here
 * sets or reads them.
 */
using UnityEngine;

public class T4MBillBObjSC : MonoBehaviour
{
    [HideInInspector] public Renderer Render;
    [HideInInspector] public Transform Transf;
}
