/*
 * Serializable per-light lens flare settings: asset, directional flag, ignored layers, tint and
 * brightness.
 */
using System;
using UnityEngine;

namespace SrpEngine{
	[Serializable]
	public class FlareLightData {
		public LensFlareAsset asset;
		public bool directional;
		public LayerMask ignoreLayers;
		public Color color = Color.white;
		public float Brightness = 1;


	}

}
