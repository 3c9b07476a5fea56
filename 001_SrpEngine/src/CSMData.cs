/*
 * Holds shadow storage for four cascades: shadow matrices, slice data and split distances.
 */
using Unity.Collections;
using UnityEngine;
namespace SrpEngine
{
	public class CSMData
	{
		public Matrix4x4[] mainLightShadowMatrices;
		public ShadowSliceData[] slicesDatas;
		public Vector4[] cascadeSplitDistances;

		public CSMData()
		{
			int shadowCascadeCount = 4;
			// Allocates one matrix more than the cascade count.
			mainLightShadowMatrices = new Matrix4x4[shadowCascadeCount + 1];
			slicesDatas = new ShadowSliceData[shadowCascadeCount];
			cascadeSplitDistances = new Vector4[shadowCascadeCount];
			for(int i = 0; i < slicesDatas.Length; ++i)
			{
				slicesDatas[i] = new ShadowSliceData();
			}
		}
	}
}
