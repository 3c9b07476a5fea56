/*
 * Empty marker component for tagging plant objects; it holds no data or behavior.
 */
using UnityEngine;

public class T4MPlantObjSC : MonoBehaviour {
}
