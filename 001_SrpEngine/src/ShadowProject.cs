/*
 * A Projection with no added state or behaviour; all of its work is inherited.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine{
	public class ShadowProject : Projection{
		public ShadowProject(){

		}
	}
}
