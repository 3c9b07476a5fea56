/*
 * Logs socket messages and connection events in call order and uploads them as a CSV on Stop.
 * Messages and events share msgCodeList and timeList; events use the reserved codes of
 * SocketStatusType and a size of 0. The text arguments of events go into one FIFO queue that
 * Report reads back in order. So each event must enqueue exactly the strings that its branch in
 * Report dequeues. Sizes are kept per code, not per message.
 */
using System.Collections.Generic;
using System.Text;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    public class WebGLSocketProfile : WebGLBaseProfile
    {
        /// <summary>
        /// Only Start, Stop and OnGameStop change it; the recording methods below do not check it.
        /// </summary>
        public static bool isOpen = false;
        
        /// <summary>
        /// Parallel lists: entry i of timeList is the frame time of message i.
        /// </summary>
        public static List<ushort> msgCodeList = new List<ushort>();
        public static List<float> timeList = new List<float>();
        private static HashSet<ushort> sendMsgCodeSet = new HashSet<ushort>();
        private static HashSet<ushort> receiveMsgCodeSet = new HashSet<ushort>();
        /// <summary>
        /// Byte size of the first message seen with each code; later sizes for that code are
        /// ignored.
        /// </summary>
        private static Dictionary<ushort, int> codeSizeDic = new Dictionary<ushort, int>();
        private static Queue<string> strParamsQueue = new Queue<string>();

        /// <summary>
        /// Codes for connection events, set near the top of the ushort range and recorded in the
        /// same lists as message codes.
        /// </summary>
        public enum SocketStatusType
        {
            ReqConnnect = 65000,
            ConnectSucc = 65001,
            ReqClose = 65002,
            Close = 65003,
            Error = 65004,
        }

        public override void Start()
        {
            isOpen = true;
        }

        public override void Stop(System.Action<bool, string> callback)
        {
            isOpen = false;
            Report(callback);
        }

        /// <summary>
        /// Drops everything, including queued event strings that were never reported.
        /// </summary>
        public override void OnGameStop()
        {
            isOpen = false;
            
            msgCodeList.Clear();
            timeList.Clear();
            sendMsgCodeSet.Clear();
            receiveMsgCodeSet.Clear();
            codeSizeDic.Clear();
            strParamsQueue.Clear();
        }

        public static void OnReqConnect(string address)
        {
            OnSendMsg((ushort) SocketStatusType.ReqConnnect, 0);
            // Each event enqueues its strings right after recording its code, so the queue order
            // follows the order in which Report reaches the codes.
            strParamsQueue.Enqueue(address);
        }

        public static void OnSocketConnect(string address)
        {
            OnReceiveMsg((ushort) SocketStatusType.ConnectSucc, 0);
            strParamsQueue.Enqueue(address);
        }

        public static void OnReqCloseSocket(string address, string reason)
        {
            OnSendMsg((ushort) SocketStatusType.ReqClose, 0);
            strParamsQueue.Enqueue(address);
            strParamsQueue.Enqueue(reason);
        }
        
        public static void OnSocketClose(string address, string statusCode, string reason)
        {
            OnReceiveMsg((ushort) SocketStatusType.Close, 0);
            strParamsQueue.Enqueue(address);
            strParamsQueue.Enqueue(statusCode);
            strParamsQueue.Enqueue(reason);
        }

        public static void OnSocketError(string address, string error)
        {
            OnReceiveMsg((ushort) SocketStatusType.Error, 0);
            strParamsQueue.Enqueue(address);
            strParamsQueue.Enqueue(error);
        }

        public static void OnSendMsg(ushort msgCode, int byteSize)
        {
            sendMsgCodeSet.Add(msgCode);
            if (false == codeSizeDic.ContainsKey(msgCode))
            {
                codeSizeDic.Add(msgCode, byteSize);
            }

            msgCodeList.Add(msgCode);
            timeList.Add(SRPTime.GetFrameTime());
        }

        public static void OnReceiveMsg(ushort msgCode, int byteSize)
        {
            receiveMsgCodeSet.Add(msgCode);
            if (false == codeSizeDic.ContainsKey(msgCode))
            {
                codeSizeDic.Add(msgCode, byteSize);
            }
            
            msgCodeList.Add(msgCode);
            timeList.Add(SRPTime.GetFrameTime());
        }

        private static void Report(System.Action<bool, string> callback)
        {
            string filename = string.Format("{0}_socket.csv", WebGLProfiles.GetTitle());
            StringBuilder fileContent = new StringBuilder();
            fileContent.Append("Index, Type, Code, Time(s), Size(Kb)\n");
            for (int i = 0; i < msgCodeList.Count; i++)
            {
                string typeInfo = string.Empty;
                ushort code = msgCodeList[i];
                // For example, a code first seen with 2,048 bytes shows 2.0 for every message with
                // that code; events show 0.0.
                float kb = codeSizeDic[code] / 1024.0f;
                if (code == (ushort) SocketStatusType.ReqConnnect)
                {
                    typeInfo = string.Format("请求连接Socket: {0}", strParamsQueue.Dequeue());
                }
                else if (code == (ushort) SocketStatusType.ConnectSucc)
                {
                    typeInfo = string.Format("连接Socket成功: {0}", strParamsQueue.Dequeue());
                }
                else if (code == (ushort) SocketStatusType.ReqClose)
                {
                    typeInfo = string.Format("主动断开Socket: {0} {1}", strParamsQueue.Dequeue(), strParamsQueue.Dequeue());
                }
                else if (code == (ushort) SocketStatusType.Close)
                {
                    typeInfo = string.Format("Socket已断开: {0}, {1}, {2}", strParamsQueue.Dequeue(), strParamsQueue.Dequeue(), strParamsQueue.Dequeue());
                }
                else if (code == (ushort) SocketStatusType.Error)
                {
                    typeInfo = string.Format("Socket错误: {0}, {1}", strParamsQueue.Dequeue(), strParamsQueue.Dequeue());
                }
                else if (sendMsgCodeSet.Contains(code))
                {
                    typeInfo = "Send";
                }
                else if (receiveMsgCodeSet.Contains(code))
                {
                    typeInfo = "R";
                }

                // Commas in event text become ';' so each row keeps five columns; the size uses
                // invariant culture, so its decimal mark is a dot.
                fileContent.AppendFormat("{0}, {1}, {2}, {3}, {4}\n", i, typeInfo.Replace(',', ';'), msgCodeList[i], timeList[i], kb.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
            }
            // The code sets and sizes are kept across reports; the queue has already been read by
            // the dequeues above.
            msgCodeList.Clear();
            timeList.Clear();
            
            WebGLLoadUtility.iWebglLoad.UploadFile(filename, fileContent.ToString(), "application/csv", callback);
        }
    }    
}
