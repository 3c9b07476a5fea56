/*
 * Keeps an ordered list of pipeline steps and forwards every process step to them in the order
 * they were registered. Instance creates and initializes a singleton lazily. Initialize after
 * Dispose replaces the list with an empty one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
namespace SrpEngine
{
	public class Executers : IExecute
	{
		public struct ExecuterItem
		{
			public IExecute executer;
			public bool isExecuteInEditMode;
			public string name;
		}
		bool isInitialized = false;
		List<ExecuterItem> list;
		static Executers impl;
        public Executers()
		{
			impl = this;
		}
		public static Executers Instance
		{
			get
			{
				if(impl == null)
				{
					impl = new Executers();
					impl.Initialize();
				}
				return impl;
			}
		}
		public void Initialize()
		{
			if (isInitialized)
			{
				return;
			}

            isInitialized = true;
			list = new List<ExecuterItem>();
		}

		public void Dispose()
		{
			if(!isInitialized)
			{
				return;
			}

            isInitialized = false;
		}

		public void AddExecuter(IExecute executer, bool isExecuteInEditMode = false)
		{
			foreach(ExecuterItem item in list)
			{
				// Duplicates are detected by reference; a repeat logs an error and is not added.
				if(item.executer == executer)
				{
					Debug.LogErrorFormat("[Executers] AddExecuter，不允许重复添加Executer");
					return;
				}
			}
			ExecuterItem newItem;
			newItem.executer = executer;
			newItem.isExecuteInEditMode = isExecuteInEditMode;
			newItem.name = executer.GetType().Name;
			list.Add(newItem);
		}

		public void RemoveExectuter(IExecute executer)
		{
			foreach(ExecuterItem item in list)
			{
				if(item.executer == executer)
				{
					// Returning right after Remove stops the foreach before it enumerates the
					// modified list any further.
					list.Remove(item);
					return;
				}
			}
		}

		public void Execute(ProcessStep processStep, PipelineContext pipelineContext)
		{
			foreach(ExecuterItem item in list)
			{
                // Edit-mode cameras skip executers not flagged for edit mode, but only at the
                // begin and end steps; every other step reaches all executers.
                if ((processStep == ProcessStep.CameraRenderBegin ||
                    processStep == ProcessStep.CamerRenderEnd) &&
                    pipelineContext.isEditModeCamera &&
                    false == item.isExecuteInEditMode)
                {
                    continue;
                }
                item.executer.Execute(processStep, pipelineContext);
			}
		}
	}
}
