/*
 * Forwards the profile lifecycle to the static WebGLLoginLog: Start opens it, Stop and
 * GenerateReport hand over their callbacks, and OnGameStop passes the game stop on. isOpen only
 * mirrors Start and Stop.
 */
using System;
using System.Text;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    public class WebGLLoginProfile
         : WebGLBaseProfile
    {
        public bool isOpen = false;

        public override void OnGameStop()
        {
            WebGLLoginLog.OnGameStop();
        }
        public override void Start()
        {
            this.isOpen = true;
            WebGLLoginLog.Open();
        }
        public override void Stop(Action<bool, string> callback)
        {
            this.isOpen = false;
            WebGLLoginLog.Report(callback);
        }

        public override void GenerateReport(StringBuilder stringBuilder, Action<bool, string> callBack)
        {
            WebGLLoginLog.GenerateReport(stringBuilder, callBack);
        }
    }
}
