/*
 * Records UI clicks as hierarchy paths with times since recording began, uploads them as
 * comma-separated lines, and later replays them by downloading the file and sending synthetic
 * pointer clicks on schedule. All state is static and shared. One State value keeps recording and
 * replay apart: TrackClick appends only while Recording, and Update replays only while Autoing.
 * SetView must come before Start, because CreateView clones the given prefab.
 */
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Globalization;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    public class WebGLAutomatedProfile
    {
        /// <summary>
        /// One step: a path from GetTransformPath and the seconds since the record or replay clock
        /// started.
        /// </summary>
        public class RecordItem
        {
            public string path;
            public float time;
        }
        private enum State
        {
            None,
            Recording,
            Autoing,
        }
        private static bool isOpen;
        private static List<RecordItem> recordList = new List<RecordItem>();
        private static List<GameObject> viewList = new List<GameObject>();
        private static GameObject btnPrefab;
        private static Text consoleText;
        /// <summary>
        /// Sibling position the created buttons are placed after.
        /// </summary>
        private static int sibingIndex;
        private static GameObject recordObj;
        private static GameObject autoObj;
        private static bool isViewCreated;

        private static State state;
        
        /// <summary>
        /// Frame times that anchor the recorded and replayed timelines. autoIndex is the next step
        /// to replay.
        /// </summary>
        private static float startRecordTime = 0f;
        private static float startAutoTime = 0f;
        private static int autoIndex = 0;

        public static void Start()
        {
            isOpen = true;
            if (!isViewCreated)
            {
                CreateView();
                isViewCreated = true;
                return;
            }

            foreach (var gameObject in viewList)
            {
                gameObject.SetActive(true);
            }
        }


        public static void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            foreach (var gameObject in viewList)
            {
                gameObject.SetActive(false);
            }

            callback.Invoke(true, string.Empty);
        }

        /// <summary>
        /// Replay runs whenever state is Autoing, even while the panel is hidden, because isOpen is
        /// not checked here.
        /// </summary>
        public static void Update()
        {
            if (state == State.Autoing)
            {
                UpdateAuto();
                return;
            }
            
        }

        public static void SetView(GameObject prefab, Text text, int _sibingIndex)
        {
            btnPrefab = prefab;
            consoleText = text;
            sibingIndex = _sibingIndex;
        }

        /// <summary>
        /// Clicks on objects whose path contains ProfileWindow are dropped, so the profile window's
        /// own buttons are not recorded. A click with the same path and time as the last entry is
        /// stored once.
        /// </summary>
        public static void TrackClick(GameObject gameObject)
        {
            if (!isOpen || state != State.Recording || null == gameObject)
            {
                return;
            }
            
            string path = GetTransformPath(gameObject);
            if (path.Contains("ProfileWindow"))
            {
                return;
            }
            float time = SRPTime.GetFrameTime() - startRecordTime;
            if (recordList.Count > 0 && recordList[recordList.Count - 1].path == path && recordList[recordList.Count - 1].time == time)
            {
                return;
            }
            var item = new RecordItem();
            item.path = path;
            item.time = time;

            recordList.Add(item);

        }
        
        /// <summary>
        /// Each copy is placed at sibingIndex plus its 1-based count in viewList, so the two
        /// buttons sit directly after that index.
        /// </summary>
        private static void CreateView()
        {
            var parent = btnPrefab.transform.parent;
            btnPrefab.SetActive(true);

            recordObj = GameObject.Instantiate(btnPrefab, parent);
            viewList.Add(recordObj);
            recordObj.transform.SetSiblingIndex(sibingIndex + viewList.Count);
            recordObj.GetComponentInChildren<Text>().text = "开始录制";
            recordObj.GetComponent<Button>().onClick.AddListener(OnClickRecordBtn);

            autoObj = GameObject.Instantiate(btnPrefab, parent);
            viewList.Add(autoObj);
            autoObj.transform.SetSiblingIndex(sibingIndex + viewList.Count);
            autoObj.GetComponentInChildren<Text>().text = "开始自动化";
            autoObj.GetComponent<Button>().onClick.AddListener(OnClickAutoBtn);
            
            btnPrefab.SetActive(false);

        }

        /// <summary>
        /// Toggles recording. From None it clears the old steps and starts the clock; from
        /// Recording it stops and uploads. Clicks during replay do nothing.
        /// </summary>
        private static void OnClickRecordBtn()
        {
            if (state == State.None)
            {
                state = State.Recording;
                recordList.Clear();
                startRecordTime = SRPTime.GetFrameTime();
                recordObj.GetComponentInChildren<Text>().text = "结束录制";
                return;
            }

            if (state == State.Recording)
            {
                state = State.None;
                recordObj.GetComponentInChildren<Text>().text = "上报录制";
                ReportRecordFile((bool isSucc, string info) =>
                {
                    recordObj.GetComponentInChildren<Text>().text = "--";
                });
                return;
            }
        }

        /// <summary>
        /// The replay clock starts at the click, before the download finishes, so download time
        /// already counts toward the recorded step times. Autoing is entered in the download
        /// callback. Clicking while Autoing stops replay, and clicking while Recording does
        /// nothing.
        /// </summary>
        private static void OnClickAutoBtn()
        {
            if (state == State.None)
            {
                startAutoTime = SRPTime.GetFrameTime();
                autoIndex = 0;
                DownloadRecordFile((bool isSucc, string content) => 
                {
                    state = State.Autoing;
                    autoObj.GetComponentInChildren<Text>().text = "停止自动化";
                });
                return;
            }

            if (state == State.Autoing)
            {
                state = State.None;
                autoObj.GetComponentInChildren<Text>().text = "开始自动化";
                return;
            }
        }

        /// <summary>
        /// Replaces recordList with the downloaded steps and parses times with the invariant
        /// culture to match ReportRecordFile. Blank lines, and any line that does not split into
        /// exactly two fields, are dropped.
        /// </summary>
        private static void DownloadRecordFile(Action<bool, string> callback)
        {
            WebGLProfiles.DownloadFile("automated.txt", (bool isSucc, string content) =>
            {
                var arr = content.Split("\n");
                recordList.Clear();
                foreach (var line in arr)
                {
                    var arr2 = line.Split(",");
                    if (arr2.Length == 2)
                    {
                       var item = new RecordItem();
                       item.path = arr2[0];
                       item.time = Convert.ToSingle(arr2[1], CultureInfo.InvariantCulture);
                       recordList.Add(item);
                    }
                }

                UnityEngine.Debug.LogErrorFormat("[WebGLAutomatedProfile] DownloadRecordFile，步骤数量: {0}", recordList.Count);

                callback.Invoke(isSucc, content);
            });
        }

        /// <summary>
        /// Writes one path,time line per step with the invariant culture, so the seconds use a
        /// decimal point rather than a comma and each line still splits into two fields.
        /// </summary>
        private  static void ReportRecordFile(Action<bool, string> callback)
        {
            string fileName = $"{WebGLProfiles.GetTitle()}_login_alllog.txt";

            StringBuilder sb = new StringBuilder();
            foreach (var kv in recordList)
            {
                sb.Append(string.Format(CultureInfo.InvariantCulture, "{0},{1}", kv.path, kv.time));
                sb.AppendLine();
            }

            WebGLProfiles.ReportFile("automated.txt",  sb.ToString(), callback);
        }

        /// <summary>
        /// Replays at most one step per frame, once the elapsed replay time reaches the step's
        /// time. A missing object is retried each frame until the following step is also due, and
        /// is then skipped. For example, if step 3 is due at 5.0 s and missing and step 4 is due at
        /// 7.0 s, step 3 is retried until 7.0 s. The last step has no follower, so it keeps being
        /// retried, as does a found object with no click handler.
        /// </summary>
        private static void UpdateAuto()
        {
            if (autoIndex >= recordList.Count)
            {
                return;
            }
            var item = recordList[autoIndex];
            float time = SRPTime.GetFrameTime() - startAutoTime;
            if (time < item.time)
            {
                return;
            }
            var gameObject = FindGameObeject(item.path);
            if (null == gameObject)
            {
                if (autoIndex < recordList.Count - 1 && time >= recordList[autoIndex + 1].time)
                {
                    autoIndex++;
                }
                return;
            }
            var pointClickHandler = gameObject.GetComponent<IPointerClickHandler>();
            if (null == pointClickHandler)
            {
                return;
            }

            // A left-button click aimed at the object is passed directly to its first
            // IPointerClickHandler without a raycast, so the object does not need to be on top to
            // receive it.
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            eventData.button = PointerEventData.InputButton.Left;
            eventData.pointerClick = gameObject;
            pointClickHandler.OnPointerClick(eventData);

            autoIndex++;
        }

        /// <summary>
        /// Builds the path root-first as name|siblingIndex segments joined by '/'. For example, a
        /// Button at index 1 under Panel at index 2 under the root Canvas at index 0 gives
        /// Canvas|0/Panel|2/Button|1.
        /// </summary>
        private static string GetTransformPath(GameObject gameObject)
        {
            if (null == gameObject)
            {
                return string.Empty;
            }
            var current = gameObject.transform;
            List<string> names = ListPool<string>.Get();
            while (current != null)
            {
                names.Add($"{current.name}|{current.GetSiblingIndex()}");
                current = current.parent;
            }

            var sb = new System.Text.StringBuilder();
            for (int i = names.Count - 1; i >= 0; i--)
            {
                if (i != names.Count - 1)
                {
                    sb.Append("/");
                }
                sb.Append(names[i]);
            }
            ListPool<string>.Release(names);
            return sb.ToString();
        }
        
        /// <summary>
        /// The root is found by name alone through GameObject.Find. Each later segment takes the
        /// child at the saved index if its name still matches, otherwise the first child with that
        /// name. Any unmatched segment returns null, and so does a root-only path, because succ is
        /// set only inside the loop.
        /// </summary>
        private static GameObject FindGameObeject(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            var arr = path.Split("/");
            var root = GameObject.Find(arr[0].Split("|")[0]);
            if (null == root)
            {
                return null;
            }
            var next = root.transform;
            int index = 1;
            bool succ = false;
            while (index < arr.Length)
            {
                var tempArr = arr[index].Split("|");
                var name = tempArr[0];
                var siblingIndex = Convert.ToInt32(tempArr[1]);
                succ = false;
                if (siblingIndex < next.childCount)
                {
                    var child = next.GetChild(siblingIndex);
                    if (child.name == name)
                    {
                        next = child;
                        index++;
                        succ = true;
                        continue;
                    }
                }

                for (int i = 0; i < next.childCount; i++)
                {
                    var child = next.GetChild(i);
                    if (child.name == name)
                    {
                        next = child;
                        index++;
                        succ = true;
                        break;
                    }
                }

                if (!succ)
                {
                    break;
                }
            }

            if (succ)
            {
                return next.gameObject;
            }

            return null;
        }
    }
}
