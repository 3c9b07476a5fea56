/*
 * Binds a skeleton's bone transforms to the ActorRenders attached to it. It keeps those renders
 * hidden until they are ready and gives them a shared override bound equal to the largest extents
 * seen. When the culling test is on, it checks a fixed 2-unit box at its position against the main
 * camera frustum and sets the Animator to animate always or to cull completely. A static count of
 * enabled, testing instances spreads the tests: each instance tests once every that-many frames.
 */
using System.Collections.Generic;
using GPUSkin;
using SrpEngine;
using SrpEngine.Culling;
using SrpEngine.WebGL;
using Unity.Mathematics;
using UnityEngine;

public class BindBones : MonoBehaviour
{
	public ActorGPUSkinPlayer skinPlayer;
	public Transform[] allBones;
	private Animator animator;
	private ActorRender actorRender;
	private bool isNeedCalcVisible;
	private int planeTestCounter;
	private bool openCullingTest;
	private ActorAnimController animController;

	/// <summary>
	/// Setter only. Turning the test on while active joins the shared count and restarts this
	/// instance's countdown. Turning it off leaves the count and forces the passed state, so the
	/// Animator animates again.
	/// </summary>
	public bool OpenCullingTest
	{
		set
		{
			if (value != openCullingTest)
			{
				openCullingTest = value;

				if (value)
				{
					if (isActiveAndEnabled)
						totalWaitPlaneTestCount++;
					
					planeTestCounter = totalWaitPlaneTestCount;
				}
				else
				{
					if (isActiveAndEnabled)
						totalWaitPlaneTestCount--;
					
					isPassPlaneTest = true;
					
					CullChanged();
				}
			}
		}
	}
	
	private void Awake()
	{
		this.animator = base.GetComponent<Animator>();
		
		if (null == this.animator)
		{
			Debug.LogErrorFormat("can't find Animator Component!\t{0}", base.name);
		}

		this.actorRender = base.GetComponent<ActorRender>();
		this.animController = base.GetComponent<ActorAnimController>();
	}

	/// <summary>
	/// Always resets to the passed, animating state, so a culled result from before the disable is
	/// not kept.
	/// </summary>
	private void OnEnable()
	{
		isPassPlaneTest = true;
		
		CullChanged();

		if (openCullingTest)
		{
			totalWaitPlaneTestCount++;

			planeTestCounter = totalWaitPlaneTestCount;
		}
	}

	private void OnDisable()
	{
		if (openCullingTest)
		{
			totalWaitPlaneTestCount--;
		}
	}

	/// <summary>
	/// Logs and returns null when bones are unset or the index is past the end; negative indices
	/// are not checked here.
	/// </summary>
	public Transform GetBoneByIndex(int index)
	{
		if (this.allBones == null)
		{
			Debug.LogError("BigBug 骨骼节点未初始化 " + base.name);
			return null;
		}
		if (index >= this.allBones.Length)
		{
			Debug.LogError("BigBug 获取不存在的骨骼点 " + base.name + " " + index);
			return null;
		}
		return this.allBones[index];
	}

	/// <summary>
	/// Example: stored (1,1,1) has sqrMagnitude 3, and new (2,0,0) has 4, so every render switches
	/// to (2,0,0). A smaller new bound gets the stored one; an equal sqrMagnitude changes nothing.
	/// </summary>
	public void AddActorRender(ActorRender actorRender)
	{
		actorRendersDic.Add(actorRender);

		isNeedCalcVisible = true;
		
		UpdateRenderVisible();
		
		var _bound = actorRender.GetBaseBoundExtents();

		if (_bound.sqrMagnitude > skinBounds.sqrMagnitude)
		{
			skinBounds = _bound;
			
			foreach (var render in actorRendersDic)
			{
				render.SetOverrideBound(_bound);
			}
		}
		else if (skinBounds.sqrMagnitude != _bound.sqrMagnitude)
		{
			actorRender.SetOverrideBound(skinBounds);
		}
	}
	
	public void RemoveActorRender(ActorRender actorRender)
	{
		// The forced-off flag is cleared before removal so the detached render is not left hidden.
		actorRender.TrySetForceRenderingOff(false, RendererVisibles.RenderingReason.Error);
		
		actorRendersDic.Remove(actorRender);
	}

	private void Update()
	{
		if (isNeedCalcVisible)
		{
			UpdateRenderVisible();
		}
		
		// Example: with three enabled instances testing, each counts down from 3 and tests every
		// third frame.
		if (openCullingTest && --planeTestCounter <= 0)
		{
			PlaneTest();
			
			planeTestCounter = totalWaitPlaneTestCount;
		}
	}

	/// <summary>
	/// With no enabled main camera the last result is kept; the Animator mode changes only when the
	/// result flips.
	/// </summary>
	private void PlaneTest()
	{
		var _main_camera = Cameras.mainCamera;
		
		if (null != Cameras.mainCamera && _main_camera.enabled)
		{
			CameraUtility.GetFrustumPlanes(Cameras.mainCamera, planesArray);

			var _is_pass = CPUCullingUtility.TestPlanesAABB(planesArray, this.transform.position, new float3(2f, 2f, 2f));

			if (_is_pass != isPassPlaneTest)
			{
				isPassPlaneTest = _is_pass;
				
				CullChanged();
			}
		}
	}

	private void CullChanged()
	{
		if (isPassPlaneTest)
		{
			animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		}
		else
		{
			animator.cullingMode = AnimatorCullingMode.CullCompletely;
		}
	}
	
	/// <summary>
	/// All registered renders and this object's own ActorRender are forced off unless the anim
	/// controller allows rendering and every non-null render has its material and mesh ready.
	/// Update keeps calling this until it passes.
	/// </summary>
	private void UpdateRenderVisible()
	{
		var _is_can_show = true;

		if (null != animController)
		{
			_is_can_show &= animController.IsCanRendering();
		}
		
		foreach (var render in actorRendersDic)
		{
			if (null == render)
			{
				continue;
			}
			
			_is_can_show &= render.IsMatAndMeshReady();
			
			if (!_is_can_show)
			{
				break;
			}
		}

		foreach (var render in actorRendersDic)
		{
			if (null != render)
			{
				render.TrySetForceRenderingOff(!_is_can_show, RendererVisibles.RenderingReason.Error);
			}
		}
		
		if (null != actorRender)
		{
			actorRender.TrySetForceRenderingOff(!_is_can_show, RendererVisibles.RenderingReason.Error);
		}

		if (_is_can_show)
		{
			isNeedCalcVisible = false;
		}
	}

	/// <summary>
	/// A set, so adding the same render twice stores it once.
	/// </summary>
	private HashSet<ActorRender> actorRendersDic = new HashSet<ActorRender>();

	/// <summary>
	/// Shared by every instance; it is changed only on enable, disable and the culling-test setter.
	/// </summary>
	private static int totalWaitPlaneTestCount = 0;
	private static float4[] planesArray = new float4[6];

	private bool isPassPlaneTest = true;

	private Vector3 skinBounds = Vector3.zero;
}
