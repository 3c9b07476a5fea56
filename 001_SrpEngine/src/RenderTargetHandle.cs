/*
 * Names a render target by shader property ID, with -1 standing for the camera's own target;
 * equality and hashing use only the ID.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
	public struct RenderTargetHandle
	{
		public int id
		{
			get;
			set;
		}

		/// <summary>
		/// A handle whose ID is -1 maps to BuiltinRenderTextureType.CameraTarget in Identifier().
		/// </summary>
		public static readonly RenderTargetHandle CameraTarget = new RenderTargetHandle {id = -1};

		public void Init(string shaderProperty)
		{
			id = Shader.PropertyToID(shaderProperty);
		}

		public RenderTargetIdentifier Identifier()
		{
			if (id == -1)
			{
				return BuiltinRenderTextureType.CameraTarget;
			}

			return new RenderTargetIdentifier(id);
		}

		public bool Equals(RenderTargetHandle other)
		{
			return id == other.id;
		}

		public override bool Equals(object obj)
		{
			if (System.Object.ReferenceEquals(null, obj))
			{
				return false;
			}

			return obj is RenderTargetHandle && Equals((RenderTargetHandle) obj);
		}

		/// <summary>
		/// Returning the ID keeps the hash consistent with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return id;
		}

		public static bool operator ==(RenderTargetHandle c1, RenderTargetHandle c2)
		{
			return c1.Equals(c2);
		}

		public static bool operator !=(RenderTargetHandle c1, RenderTargetHandle c2)
		{
			return !c1.Equals(c2);
		}
	}
}
