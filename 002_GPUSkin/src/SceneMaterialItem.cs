/*
 * Serializable data class holding four Material references named max, high, mid and low.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneMaterialItem
{
	public Material maxMaterial;
	public Material highMaterial;
	public Material midMaterial;
	public Material lowMaterial;
}
