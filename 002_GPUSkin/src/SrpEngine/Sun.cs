/*
 * Draws the sun mesh at the sun object's transform with its material, after pushing the sun's
 * direction, light colour and tint into that material. Both members are explicit interface
 * implementations, so they are reached only through IFeature or IExecute.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SrpEngine
{
	public class Sun : IFeature, IExecute
	{
		private YYSunObject sunObject;

		public Sun(YYSunObject sunObject)
		{
			this.sunObject = sunObject;
		}

		void IFeature.Execute(PassEvent passEvent, PipelineContext pipelineContext)
		{
			if (sunObject == null)
			{
				return;
			}

			if (null == sunObject.meshFilter.sharedMesh || null == sunObject.material)
			{
				return;
			}
			
			CommandBuffer buffer = CommandBufferPool.Get("DrawSun");
			
			Matrix4x4 matrix = Matrix4x4.TRS(sunObject.transform.position,
				sunObject.transform.rotation, sunObject.transform.lossyScale);

			sunObject.material.SetVector("_WeatherMakerSunDirectionDown", sunObject.transform.forward);

			Light light = sunObject.light;
			// Packs the light's RGB, with its intensity in w.
			Vector4 _WeatherMakerSunColor = new Vector4(light.color.r, light.color.g, light.color.b, light.intensity);
			sunObject.material.SetVector("_WeatherMakerSunColor", _WeatherMakerSunColor);

			// Tint alpha is scaled by TintIntensity: alpha 0.5 with intensity 2 gives w = 1.
			Vector4 _WeatherMakerSunTintColor = new Vector4(sunObject.TintColor.r, sunObject.TintColor.g, sunObject.TintColor.b, sunObject.TintColor.a * sunObject.TintIntensity);
			sunObject.material.SetVector("_WeatherMakerSunTintColor", _WeatherMakerSunTintColor);

			// Position, rotation and lossy scale all come from the sun's transform.
			buffer.DrawMesh(sunObject.meshFilter.sharedMesh, matrix, sunObject.material);

			pipelineContext.context.ExecuteCommandBuffer(buffer);
			CommandBufferPool.Release(buffer);
		}

		void IExecute.Execute(ProcessStep processStep, PipelineContext pipelineContext)
		{
		}

		AttributeFlag IFeature.GetAttributeFlag(PipelineContext pipelineContext)
		{
			return AttributeFlag.AfterTransparentOnly;
		}
	}
}
