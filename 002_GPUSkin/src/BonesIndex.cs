/*
 * An asset holding bone indices into a skeleton's bone list, plus the root bone index, for Bones.
 */
using UnityEngine;

[CreateAssetMenu]
public class BonesIndex : ScriptableObject
{
	public int[] Indexes
	{
		get
		{
			return this.m_Indexes;
		}
	}

	public int RootBone
	{
		get
		{
			return this.m_RootBone;
		}
	}

	public int[] m_Indexes = new int[0];
	public int m_RootBone;
}
