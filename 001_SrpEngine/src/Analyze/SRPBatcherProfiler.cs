/*
 * Declares SRPBatcherProfiler, a MonoBehaviour component that has no members.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Profiling;
namespace SrpEngine.Analyze
{
	public class SRPBatcherProfiler : MonoBehaviour
	{
	}

}
