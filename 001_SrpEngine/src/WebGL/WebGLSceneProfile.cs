/*
 * Tracks peak draw calls and triangles per scene while the profile is open. SetScene is called by
 * the hub's scene-load hook and changes which row later RecordGLRenderInfo calls update. It is not
 * gated by the open flag, so the current name stays right even while the profile is closed. Stop
 * uploads the CSV; GenerateReport uploads it and then lists every scene in the shared report.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SrpEngine.WebGL
{
    /// <summary>
    /// Keeps, per scene, the peak draw calls and triangles of the scene shaders that the GL
    /// render-info profile records, and uploads one CSV row per scene.
    /// </summary>
    public class WebGLSceneProfile : WebGLBaseProfile
    {
        public class SceneItem
        {
            public string name;
            public int dc;
            public int triangle;
        }

        private bool isOpen;
        /// <summary>
        /// Starts empty, so values recorded before the first SetScene land in a row with an empty
        /// name.
        /// </summary>
        private string sceneName = string.Empty;
        private Dictionary<string, SceneItem> sceneItemDic = new Dictionary<string, SceneItem>();

        public override void Start()
        {
            isOpen = true;
        }

        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            Report(callback);
        }

        public void SetScene(string name)
        {
            sceneName = name;
        }

        public void RecordGLRenderInfo(int dc, int triangle)
        {
            if (!isOpen)
                return;
            if (!sceneItemDic.TryGetValue(sceneName, out var item))
            {
                item = new SceneItem() { name = sceneName };
                sceneItemDic.Add(sceneName, item);
            }
            // Peaks, not sums: calls of (120, 5000) then (90, 8000) leave dc 120 and triangle
            // 8000, so the two maxima can come from different calls.
            item.dc = Math.Max(item.dc, dc);
            item.triangle = Math.Max(item.triangle, triangle);
        }

        private void Report(Action<bool, string> callback)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("name, dc, triangle\n");
            foreach (var item in sceneItemDic.Values)
            {
                // Fields are joined with bare commas, without the space the asset and bundle CSVs
                // use.
                sb.AppendFormat("{0},{1},{2}\n", item.name, item.dc, item.triangle);
            }
            WebGLLoadUtility.iWebglLoad.UploadFile(string.Format("{0}_scene.csv", WebGLProfiles.GetTitle()), sb.ToString(), "application/csv", callback);
        }

        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            Report((isSucc, info) =>
            {
                stringBuilder.AppendLine();
                stringBuilder.AppendLine("【Scene】");
                foreach (var item in sceneItemDic.Values)
                {
                    stringBuilder.AppendLine($"{item.name}: dc {item.dc}, triangle {item.triangle}");
                }
                callBack(isSucc, info);
            });
        }
    }
}
