/*
 * Empty marker component for tagging terrain-part objects; it holds no data or behavior.
 */
using UnityEngine;

public class T4MPartSC : MonoBehaviour {
}
