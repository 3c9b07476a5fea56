/*
 * Samples, once per Update while collection is open and a main camera exists, how many triangles
 * of two renderer sets fall inside the main camera's frustum: renderers registered as attached and
 * renderers registered for the scene. Each sample becomes a TriangleData row in triangleList,
 * labelled with a value from SRPTime.GetFrameCount(). Named events from AddEventName are grouped
 * under the same values in eventList. Report starts a CSV build that Update advances a few rows
 * per call, merging events into matching rows, and uploads the file once every row is written.
 * Open must be called before samples, events or reports are taken.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using SrpEngine.Culling;
using SrpEngine.Modules;
using System.Runtime.InteropServices;
using UnityEngine.Rendering;
using Unity.Mathematics;

namespace SrpEngine.WebGL
{ 
    /// <summary>
    /// 三角面性能采集
    /// 三角形分为 绑点三角形  和 场景其他三角形
    /// </summary>
    public static class WebGLTriangleProfile
    {
        #region 中间结构体
        /// <summary>
        /// Events grouped by curSecond value and appended in order, so their values do not decrease
        /// until OnGameStop clears the list; UpdateStepReport relies on this order.
        /// </summary>
        readonly static List<EventItem> eventList = new List<EventItem>();        //引擎中预埋的点

        /// <summary>
        /// 600 seconds; checked only inside OnChangeScene, so an automatic report fires at the
        /// first scene change after the interval has passed.
        /// </summary>
        static float autoReportTimeInterval = 60 *10;    //autoReport的时间间隔，10分钟
        /// <summary>
        /// 0 means not yet armed; OnChangeScene arms it and OnGameStop resets it to 0.
        /// </summary>
        static float nextAutoReportTime = 0.0f;          //下次autoReport时间

        /// <summary>
        /// One row per counter step; no code here removes rows, so a report covers every row
        /// collected so far.
        /// </summary>
        static List<TriangleData> triangleList = new List<TriangleData>();        //记录的每一帧的三角形数量

        /// <summary>
        /// Holds the value of SRPTime.GetFrameCount() from the last sample; 0 means no sample yet,
        /// and AddEventName stamps events with it.
        /// </summary>
        static int curSecond = 0;  //记录当前秒数

        static bool isPaused = false;
        static bool isOpen = false;
        static bool isAutoReport = false;
        /// <summary>
        /// Set when the game resumes from pause; the next sample adds a WxOnShow event and clears
        /// it.
        /// </summary>
        static bool focusFlag = false;

        /// <summary>
        /// While true, Update writes report rows before taking a new sample.
        /// </summary>
        static bool isStepReporting = false;
        /// <summary>
        /// Index of the next row to write; Report starts it over.
        /// </summary>
        static int stepReportCount = 0;
        /// <summary>
        /// Position in eventList reached by the report; events are consumed in step with rows.
        /// </summary>
        static int curEventIndex = 0;
        static int curEventSecond = -1;
        /// <summary>
        /// Created by Report and released by OnStepReportComplete after the upload.
        /// </summary>
        static StringBuilder reportStringBuilder;   //暂存log的stringBuilder对象

        static System.Action<bool, string> reportCallback;


        #endregion

        #region 采集/释放索引数据

        /// <summary>
        /// Filled by OnMeshAttachAdd only while open and emptied one renderer at a time by
        /// OnMeshAttachRemove; scene changes leave it intact.
        /// </summary>
        static HashSet<Renderer> meshAttaches = new HashSet<Renderer>();                   //角色身上的渲染组ren
        /// <summary>
        /// Emptied on each scene change, so scene renderers must register again for the new scene.
        /// </summary>
        static HashSet<Renderer> sceneMeshSet = new HashSet<Renderer>();                   //场景里的渲染组
        /// <summary>
        /// When false, scene renderers are not tested and the last sampled scene value is repeated.
        /// </summary>
        static bool isCullingEnabled = true;

        /// <summary>
        /// Filled from Camera.main each sample, then copied into the float4 array that the AABB
        /// test reads.
        /// </summary>
        private static Vector4[] frustumPlanes = new Vector4[6];
        private static float4[] frustumFloatPlanes = new float4[6];
        #endregion

        #region 外部调用接口
        /// <summary>
        /// 每帧采集
        /// </summary>
        public static void Update()
        {
            if (isStepReporting)
            {
                UpdateStepReport();
            }
            // Sampling needs Camera.main to build the frustum.
            if (isOpen &&  Camera.main != null)  
            {
                UpdateCalcTriangle();
            }
        }

        /// <summary>
        /// Returns the mesh's triangle count, summed over all submeshes as index count divided by
        /// 3, when the renderer's world bounds pass the frustum test; returns 0 when culled, when
        /// the mesh is missing, or when the renderer is none of the three handled types. Example:
        /// submeshes with 36 and 300 indices give 12 + 100 = 112.
        /// </summary>
        static long GetRendererTriangleCount(Renderer renderer)
        {
            if (renderer is SkinnedMeshRenderer)
            {
                if (null == (renderer as SkinnedMeshRenderer).sharedMesh)
                {
                    return 0;
                }
            }
            else if(renderer is MeshRenderer)
            {
                MeshFilter mf = renderer.GetComponent<MeshFilter>();
                if(null == mf || null == mf.sharedMesh)
                {
                    return 0;
                }
            }
            else if(renderer is ParticleSystemRenderer)
            {
                if (null == (renderer as ParticleSystemRenderer).mesh)
                {
                    return 0;
                }
            }

            long ret = 0;

            // frustumFloatPlanes must already hold this frame's planes; UpdateCalcTriangle fills
            // them before any count.
            if (CPUCullingUtility.TestPlanesAABB(frustumFloatPlanes, renderer.bounds.center, renderer.bounds.extents))
            {
                if(renderer is SkinnedMeshRenderer)
                {
                    Mesh mesh = (renderer as SkinnedMeshRenderer).sharedMesh;
                    for (int i = 0; i < mesh.subMeshCount; i++)
                    {
                        // Integer division drops leftover indices, e.g. 37 indices give 12.
                        ret += mesh.GetIndexCount(i) / 3;
                    }
                }
                else if(renderer is MeshRenderer)
                {
                    MeshFilter mf = renderer.GetComponent<MeshFilter>();
                    if (null != mf)
                    {
                        Mesh mesh = mf.sharedMesh;
                        for (int i = 0; i < mesh.subMeshCount; i++)
                        {
                            ret += mesh.GetIndexCount(i) / 3;
                        }
                    }
                }
                else if(renderer is ParticleSystemRenderer)
                {
                    Mesh mesh = (renderer as ParticleSystemRenderer).mesh;
                    for (int i = 0; i < mesh.subMeshCount; i++)
                    {
                        ret += mesh.GetIndexCount(i) / 3;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Sums visible triangles over meshAttaches; renderCount counts only renderers that
        /// contributed more than zero, so culled or mesh-less ones are left out.
        /// </summary>
        static long CalcAttachTriangle(out int renderCount)
        {
            long ret = 0;
            renderCount = 0;
            foreach(Renderer renderer in meshAttaches)
            {
                long triCount = GetRendererTriangleCount(renderer);
                ret += triCount;
                if (triCount > 0)
                {
                    renderCount++;
                }
            }
            return ret;
        }

        /// <summary>
        /// Same sum over sceneMeshSet, skipping entries that compare equal to null, which for Unity
        /// objects includes destroyed renderers still in the set.
        /// </summary>
        static long CalcSceneTriangle(out int renderCount)
        {
            long ret = 0;
            renderCount = 0;
            foreach (Renderer renderer in sceneMeshSet)
            {
                if(null != renderer)
                {
                    long triCount = GetRendererTriangleCount(renderer);
                    ret += triCount;
                    if (triCount > 0)
                    {
                        renderCount++;
                    }
                }
            }

            return ret;
        }

        //计算三角面
        static void UpdateCalcTriangle()
        {

            int frameCount = SRPTime.GetFrameCount();
            // The first sample after start or OnGameStop takes the current counter as its label,
            // giving an interval of 0.
            if (curSecond <= 0)
            {
                curSecond = frameCount;
            }

            CameraUtility.GetFrustumPlanes(Camera.main, frustumPlanes);
            for (int i = 0; i < frustumFloatPlanes.Length; i++)
            {
                frustumFloatPlanes[i] = new float4(frustumPlanes[i]);
            }

            int attachRenderCount = 0;
            int sceneRenderCount = 0;

            // Totals are stored in thousands, e.g. 45,600 triangles become 45.6, matching the (K)
            // columns of the report.
            float attchTriangles = CalcAttachTriangle(out attachRenderCount) / 1000f;
            float sceneTriangles;
            if (isCullingEnabled)
            {
                sceneTriangles = CalcSceneTriangle(out sceneRenderCount) / 1000f;
            }
            else
            {
                // With culling off, the previous row's scene value is carried forward and
                // sceneRenderCount stays 0, so the renderer column then counts attached renderers
                // only.
                if (triangleList.Count > 0)
                {
                    sceneTriangles = triangleList[triangleList.Count - 1].sceneTriangles;
                }
                else
                {
                    sceneTriangles = 0;
                }
            }

            // The row is labelled with the previous counter value, the same value that events
            // added since the last sample were stamped with, so those events land on this row.
            triangleList.Add(new TriangleData
            {
                attachTriangles = attchTriangles,
                sceneTriangles = sceneTriangles,
                currSec = curSecond,
                rendererCount = attachRenderCount + sceneRenderCount
            });
            // Fills skipped counter steps by repeating this sample: an interval of 3 adds two
            // extra rows (i = 2, 1) for three in all, while intervals of 0 or 1 add none; every
            // copy carries the same label.
            int currSecInterval = frameCount - curSecond;
            for (int i = currSecInterval - 1; i > 0; i--)
            {
                triangleList.Add(new TriangleData { attachTriangles = attchTriangles, sceneTriangles = sceneTriangles, currSec = curSecond, rendererCount = attachRenderCount + sceneRenderCount });
            }

            curSecond = frameCount;

            // WxOnShow is stamped with the new counter value, so it appears on the next row.
            if (focusFlag)
            {
                AddEventName("WxOnShow");
                focusFlag = false;
            }
        }

        /// <summary>
        /// Scene registrations are dropped even while closed. While open, the first call arms the
        /// timer and a report with an empty callback starts once it expires: a first call at 30 s
        /// arms 630 s, and the first scene change at or after 630 s reports and rearms.
        /// </summary>
        public static void OnChangeScene()
        {
            sceneMeshSet.Clear();
            if (!isOpen)
            {
                return;
            }

            float time = SRPTime.GetFrameTime();
            if (nextAutoReportTime <= 0)
            {
                nextAutoReportTime = time + autoReportTimeInterval;
            }
            if (isAutoReport && time >= nextAutoReportTime)
            {
                nextAutoReportTime = time + autoReportTimeInterval;
                Report((isSucc, info) => { });
            }

        }


        /// <summary>
        /// Renderer注册
        /// </summary>
        /// <param name="renderer"></param>
        public static void OnSceneMeshAdd(Renderer renderer)
        {
            if (null != renderer)
            {
                // Gated by SystemInfos.GetIsOpenProfile(), not by isOpen, so scene renderers can
                // be collected before Open.
                if (SystemInfos.GetIsOpenProfile())
                {
                    sceneMeshSet.Add(renderer);
                }
            }
        }

        public static void OnCullingEnable(bool enabled)
        {
            // The culling flag changes in any case, but the event is kept only while open.
            isCullingEnabled = enabled;
                AddEventName("SetSceneCulling " + enabled.ToString());
        }

        /// <summary>
        /// 添加一个渲染器组信息(绑定点相关的三角面)
        /// </summary>
        /// <param name="renderer"></param>
        public static void OnMeshAttachAdd(Renderer renderer)
        {
            if (null != renderer)
            {
                if (isOpen)
                {
                    // HashSet ignores duplicate registrations.
                    meshAttaches.Add(renderer);
                }
            }
        }

        /// <summary>
        /// 移除一个渲染器组信息
        /// </summary>
        /// <param name="renderer"></param>
        public static void OnMeshAttachRemove(Renderer renderer)
        {
            // Removed even while collection is stopped, so a destroyed renderer does not stay in the set.
            if (null != renderer)
            {
                meshAttaches.Remove(renderer);
            }
        }
        
        /// <summary>
        /// 游戏停止时调用
        /// </summary>
        public static void OnGameStop()
        {
            // Closes collection and resets counter, timer, events and any report in progress;
            // triangleList and the renderer sets are kept.
            isOpen = false;
            curSecond = 0;
            nextAutoReportTime = 0f;
            eventList.Clear();
            isStepReporting = false;
        }

        /// <summary>
        /// ================对外调用==================
        /// 提交上传
        /// </summary>
        public static void Report(System.Action<bool, string> callback)
        {
            // While closed nothing starts, and the callback is not called.
            if (!isOpen)
            {
                return;
            }

            // A second call restarts the build from the first row and replaces the callback.
            reportCallback = callback;

            isStepReporting = true;
            curEventIndex = 0;
            stepReportCount = 0;
            reportStringBuilder = new StringBuilder();
            reportStringBuilder.AppendLine("TotalTriangles(K), AttachTriangles(K), SceneTriangles(K), Renderers, Event");
        }
        /// <summary>
        /// Writes at most 11 rows per call, since the limit check passes for 0 through 10,
        /// spreading a long list over many Updates. The bound is re-read each time, so rows added
        /// while reporting are included; with an empty list the first call uploads the header only.
        /// </summary>
        static void UpdateStepReport()
        {
            int triCountLimit = 0;
            while(stepReportCount < (triangleList.Count) && triCountLimit <= 10)
            {
                int stepIndex = stepReportCount;
                stepReportCount++;

                TriangleData tempTriangle = triangleList[stepIndex];
                // The total column is the sum of the two stored K values; rendererCount is a float
                // printed with one decimal.
                reportStringBuilder.Append(string.Format("{0},{1},{2},{3},", 
                    (tempTriangle.attachTriangles + tempTriangle.sceneTriangles).ToString("0.0"), 
                    tempTriangle.attachTriangles.ToString("0.0"),
                    tempTriangle.sceneTriangles.ToString("0.0"),
                    tempTriangle.rendererCount.ToString("0.0")));

                // Events with a lower value than the row are passed over without output, equal
                // ones are written after the row's numbers separated by ';', and the first higher
                // one stops the scan until the next row.
                while (curEventIndex < eventList.Count)
                {
                    if(eventList[curEventIndex].second > tempTriangle.currSec)
                    {
                        break;
                    }

                    if(eventList[curEventIndex].second == tempTriangle.currSec)
                    {
                        List<string> reportEvents = eventList[curEventIndex].eventList;
                        for (int j = 0; j < reportEvents.Count; j++)
                        {
                            // Commas become spaces so an event name cannot split the CSV columns.
                            reportStringBuilder.AppendFormat("{0};", reportEvents[j].Replace(',', ' '));
                        }
                    }

                    curEventIndex++;
                }

                reportStringBuilder.Append("\n");
                triCountLimit++;
            }
            if(stepReportCount == (triangleList.Count ))
            {
                OnStepReportComplete();
            }
        }
        static void OnStepReportComplete()
        {
            isStepReporting = false;
            // The file name joins WebGLProfiles.GetTitle() with a fixed suffix; the builder is
            // released only after its text is handed to UploadFile.
            string path = WebGLProfiles.GetTitle() + "_triangles_graph.csv";
            WebGLLoadUtility.iWebglLoad.UploadFile(path, reportStringBuilder.ToString(), "application/txt", reportCallback);
            reportStringBuilder.Clear();
            reportStringBuilder = null;
        }
        /// <summary>
        /// 游戏暂停/恢复时调用
        /// </summary>
        /// <param name="isPause"></param> 
        public static void OnGamePause(bool isPause)
        {
            if (!isOpen)
            {
                return;
            }
            // Only state changes count, so repeated pause calls add one WxOnHide; resuming sets
            // focusFlag so the show event is added at the next sample.
            if(isPaused != isPause)
            {
                isPaused = isPause;
                focusFlag = !isPause;

                if (isPause)
                {
                    AddEventName("WxOnHide");
                }
            }
        }
        //添加记录事件
        public static void AddEventName(string eventName)
        {
            if (!isOpen)
            {
                return;
            }
            // Events with the same curSecond are merged into one EventItem; a new value starts a
            // new item, keeping eventList ordered.
            if(0 == eventList.Count)
            {
                EventItem newEventItem = new EventItem();
                newEventItem.second = curSecond;
                newEventItem.eventList.Add(eventName);
                eventList.Add(newEventItem);
            }
            else
            {
                EventItem lastItem = eventList[eventList.Count - 1];
                if(lastItem.second == curSecond)
                {
                    lastItem.eventList.Add(eventName);
                }
                else
                {
                    EventItem newEventItem = new EventItem();
                    newEventItem.second = curSecond;
                    newEventItem.eventList.Add(eventName);
                    eventList.Add(newEventItem);
                }
            }
            
        }
        #endregion

        #region 暴露前端GM命令调用
        /// <summary>
        ///开启三角形面采集
        /// <param name="_isAutoReport"></param>
        /// </summary>
        public static void Open(bool _isAutoReport)
        {
            // Earlier rows and events are not cleared, so reopening continues the same data.
            isOpen = true;
            isAutoReport = _isAutoReport;
        }
        /// <summary>
        /// 关闭三角形面采集
        /// </summary>
        public static void Stop()
        {
            // Stops sampling; a report already in progress keeps being written by Update.
            isOpen = false;
        }       
        #endregion

        class EventItem
        {
            public int second;
            public List<string> eventList = new List<string>();
        }
        
        /// <summary>
        /// One sampled row: triangle values in thousands, the counter label and the number of
        /// contributing renderers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct TriangleData
        {
            public float attachTriangles;   //计算值
            public float sceneTriangles;    //计算值
            public int currSec;             //计算值
            public float rendererCount;

        };
    }
}
