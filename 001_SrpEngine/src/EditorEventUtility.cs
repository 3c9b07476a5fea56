using System;
#if UNITY_EDITOR
using System.Collections.Generic;
using UnityEditor;
#endif

namespace SrpEngine
{
    /// <summary>
    /// 编辑器事件
    /// </summary>
    public class EditorEventUtility
    {
#if UNITY_EDITOR
        private static Dictionary<Action, ObjectChangeEvents.ObjectChangeEventsHandler> handlerDic =
            new Dictionary<Action, ObjectChangeEvents.ObjectChangeEventsHandler>();
#endif

        public static void ListenMonoChange(Action action)
        {
#if UNITY_EDITOR
            if (action == null || handlerDic.ContainsKey(action))
                return;

            ObjectChangeEvents.ObjectChangeEventsHandler handler = (ref ObjectChangeEventStream stream) =>
            {
                for (int i = 0; i < stream.length; i++)
                {
                    switch (stream.GetEventType(i))
                    {
                        case ObjectChangeKind.ChangeGameObjectOrComponentProperties:
                            action();
                            break;
                    }
                }
            };
            handlerDic.Add(action, handler);
            ObjectChangeEvents.changesPublished += handler;
#endif
        }

        public static void UnListenMonoChange(Action action)
        {
#if UNITY_EDITOR
            if (action == null)
                return;

            ObjectChangeEvents.ObjectChangeEventsHandler handler;
            if (handlerDic.TryGetValue(action, out handler))
            {
                ObjectChangeEvents.changesPublished -= handler;
                handlerDic.Remove(action);
            }
#endif
        }
    }
}
