/*
 * Plays the configured audio clips one at a time to find clips that fail or crash playback, and
 * keeps the results in a remote text file so a run can resume after the game dies. Start builds
 * two buttons and loads the clip list from the WebGLWXAudioSetting. One button starts a fresh run
 * and the other first merges the last uploaded results. Update then drives a state machine: it
 * scans for the next untested clip, uploads every state with that clip marked PlayCrash ahead of
 * time, plays the clip through the BaseAudioProfile, and records success or error from its
 * callbacks. Start needs SetView and SetAudioProfie called first, and Init needs SetAudioSetting.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{
    public class WebGLAudioProfile : WebGLBaseProfile
    {
        /// <summary>
        /// One clip under test. Its path and md5 together identify it when downloaded results are
        /// merged, its length sets the test order, and its state is what gets uploaded.
        /// </summary>
        class AudioItem
        {
            public string path;
            public float length;
            public string md5;
            public AudioState state;
        }

        /// <summary>
        /// Per-clip outcome. The member names are written to the result file and parsed back by
        /// name, so renaming a member stops older files from loading.
        /// </summary>
        private enum AudioState
        {
            Unkonwn,   // 未知
            PlayError, // 播放异常 
            Playing,   // 播放中
            PlaySucc,  // 播放成功
            PlayCrash, // 播放崩溃
        }
        
        /// <summary>
        /// Run phases, advanced by Update and by the playback and upload callbacks. Both buttons
        /// start a run only from None.
        /// </summary>
        private enum TestingState
        {
            None,         // 无
            Downloading, // 下载日志中
            WaitUpload,  // 等待上报
            Uploading,   // 上报日志中
            ReadyPlay,   // 准备播放
            WaitPlay,   // 等待播放
            Playing,     // 播放中
        }
        
        private List<GameObject> viewList = new List<GameObject>();
        private GameObject btnPrefab;
        private Text consoleText;
        private Button cleanBtn;
        private Button testingBtn;

        private TestingState testingState;

        private bool isViewCreated;

        private WebGLWXAudioSetting audioSetting;

        private List<AudioItem> audioItems = new List<AudioItem>();
        private bool isOpen;

        /// <summary>
        /// Index into audioItems of the clip being scanned or tested. It is reset to 0 when a run
        /// starts and only moves forward during the run.
        /// </summary>
        private int curIndex;
        /// <summary>
        /// Frame time at which the current wait began. It is set when playback is requested and
        /// again when playback begins, so each phase gets its own 3 second allowance.
        /// </summary>
        private float playBeginTime;

        private BaseAudioProfile audioProfile;

        public void SetAudioSetting(WebGLWXAudioSetting audioSetting)
        {
            this.audioSetting = audioSetting;
        }

        public void SetAudioProfie(BaseAudioProfile profile)
        {
            audioProfile = profile;
        }
        
        /// <summary>
        /// Rebuilds audioItems from the setting, skips entries with an empty path, and sorts by
        /// length so the shortest clips are tested first. For example, lengths 12.5, 0.8 and 3 are
        /// tested as 0.8, 3, 12.5. With no setting or an empty list, the items stay empty and only
        /// a message is shown.
        /// </summary>
        private void Init()
        {
            audioItems.Clear();

            if (null == audioSetting || audioSetting.audioList.Count <= 0)
            {
                consoleText.text = "audioSetting 异常";
                return;
            }

            foreach (var audioClipItem in audioSetting.audioList)
            {
                if (string.IsNullOrEmpty(audioClipItem.path))
                {
                    continue;
                }

                AudioItem item = new AudioItem()
                {
                    path = audioClipItem.path,
                    length = audioClipItem.length,
                    md5 = audioClipItem.md5,
                    state = AudioState.Unkonwn
                };
                audioItems.Add(item);
            }
            audioItems.Sort((AudioItem itemA, AudioItem itemB) =>
            {
                return itemA.length.CompareTo(itemB.length);
            });

        }
        
        /// <summary>
        /// The first call builds the buttons and loads the clip list. Later calls only reshow the
        /// buttons, so the list is not reloaded until OnGameStop clears isViewCreated.
        /// </summary>
        public override void Start()
        {
            if (audioProfile == null)
            {
                consoleText.text = "No Profile";
                return;
            }
            isOpen = true;
            if (!isViewCreated)
            {
                CreateView();
                Init();
                return;
            }

            foreach (var gameObject in viewList)
            {
                gameObject.SetActive(true);
            }
            
        }

        /// <summary>
        /// Hides the buttons and reports success at once, but keeps the run state. Because Update
        /// returns while closed, a pending play timeout resumes on reopen and may fire at once,
        /// since playBeginTime is not reset.
        /// </summary>
        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            foreach (var gameObject in viewList)
            {
                gameObject.SetActive(false);
            }

            callback.Invoke(true, string.Empty);
        }

        /// <summary>
        /// Forgets the view and the setting, so the next Start recreates the buttons and reloads
        /// the items. SetAudioSetting has to be called again first, or Init only reports the
        /// setting as invalid.
        /// </summary>
        public override void OnGameStop()
        {
            isOpen = false;
            isViewCreated = false;
            viewList.Clear();
            audioSetting = null;
        }

        public bool IsOpen()
        {
            return isOpen;
        }

        /// <summary>
        /// Keeps the button prefab and the console text that CreateView and every status message
        /// depend on.
        /// </summary>
        public override void SetView(GameObject prefab, Text text, Button _parentBtn)
        {
            btnPrefab = prefab;
            consoleText = text;
        }

        
        /// <summary>
        /// Clones the prefab twice under its own parent. The prefab is active only while cloning,
        /// so the copies start active. cleanBtn resumes the last run and testingBtn starts a new
        /// one.
        /// </summary>
        private void CreateView()
        {
            var parent = btnPrefab.transform.parent;
            btnPrefab.SetActive(true);
            cleanBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(cleanBtn.gameObject);
            cleanBtn.GetComponentInChildren<Text>().text = "继续上一次的测试";
            cleanBtn.onClick.AddListener(OnClickLastTestBtn);
            
            testingBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(testingBtn.gameObject);
            testingBtn.GetComponentInChildren<Text>().text = "开启新的测试";
            testingBtn.onClick.AddListener(OnClickNewTestingBtn);

            testingState = TestingState.None;

            btnPrefab.SetActive(false);
            isViewCreated = true;
        }
        
        /// <summary>
        /// Fetches the shared result file, whose lines read path#md5#state, and copies a saved
        /// state onto the item with the same path only when the md5 also matches, so a changed clip
        /// is tested again. Lines with fewer than three fields are skipped, the first line for a
        /// path wins, and a state text that Enum.Parse can't read throws.
        /// </summary>
        private void Download(Action<bool> complete)
        {
            consoleText.text = "正在下载已收集的日志...";
            WebGLLoadUtility.iWebglLoad.DownLoadFile("audio_wc05.txt", (bool isSucc, string content) =>
            {
                if (!isSucc)
                {
                    consoleText.text = "下载失败，如果不是首次收集，请检查！";
                    complete?.Invoke(false);
                    return;
                }

                consoleText.text = "下载成功, 开始收集";
                var arr = content.Split("\n");
                Dictionary<string, AudioItem> reportAudioItemMap = new Dictionary<string, AudioItem>();
                for (int i = 0; i < arr.Length; i++)
                {
                    var itemStrs = arr[i].Split('#');
                    if (itemStrs.Length >= 3)
                    {
                        AudioItem item = new AudioItem()
                        {
                            path = itemStrs[0],
                            md5 = itemStrs[1],
                            state = Enum.Parse<AudioState>(itemStrs[2])
                        };
                        reportAudioItemMap.TryAdd(item.path, item);
                    }
                }

                foreach (var item in audioItems)
                {
                    if (reportAudioItemMap.TryGetValue(item.path, out var reportItem))
                    {
                        if (item.md5 == reportItem.md5)
                        {
                            item.state = reportItem.state;
                        }
                    }
                    
                }

                
                complete?.Invoke(true);

            });
        }
        
        /// <summary>
        /// Resets every state to Unkonwn and goes straight to WaitUpload. The first scan step
        /// therefore marks clip 0 as PlayCrash and uploads a fresh result list.
        /// </summary>
        private void OnClickNewTestingBtn()
        {
            if (testingState != TestingState.None)
            {
                return;
            }

            testingState = TestingState.WaitUpload;
            curIndex = 0;
            foreach (var item in audioItems)
            {
                item.state = AudioState.Unkonwn;
            }
        }

        /// <summary>
        /// Resumes by loading the saved states first. The scan then skips clips already PlaySucc,
        /// Playing or PlayCrash, and plays Unkonwn and PlayError clips again.
        /// </summary>
        private void OnClickLastTestBtn()
        {
            if (testingState != TestingState.None)
            {
                return;
            }

            testingState = TestingState.Downloading;
            Download((bool succ) =>
            {
                testingState = TestingState.WaitUpload;
                curIndex = 0;
            });
        }

        public override void Update()
        {
            if (!isOpen)
            {
                return;
            }

            // Scan step. It moves past one already-decided clip per frame. At the first clip still
            // Unkonwn or PlayError, it marks that clip PlayCrash and uploads before playing, so if
            // the game dies during playback the saved file already blames this clip. Once past the
            // last clip, it uploads the final states.
            if (testingState == TestingState.WaitUpload)
            {
                if (curIndex >= audioItems.Count)
                {
                    Upload();
                    return;
                }

                var item = audioItems[curIndex];
                if (item.state == AudioState.Unkonwn || item.state == AudioState.PlayError)
                {
                    item.state = AudioState.PlayCrash;
                    Upload();
                    return;
                }

                curIndex++;
                return;
            }
            // Reached only after a successful upload with clips left. PlayAudio leaves this state
            // at once, so each clip is requested once.
            if (testingState == TestingState.ReadyPlay)
            {
                var item = audioItems[curIndex];
                PlayAudio(item);
                return;
            }

            // No begin callback within 3 seconds. For example, a request at 10.0 still waiting at
            // 13.1 gives 3.1, so the clip is stopped and the scan resumes. The clip keeps its
            // PlayCrash mark unless an end callback changes it.
            if (testingState == TestingState.WaitPlay)
            {
                if (SRPTime.GetFrameTime() - playBeginTime > 3f)
                {
                    var item = audioItems[curIndex];
                    consoleText.text = $"播放音频超时，跳过 {item.path}";
                    testingState = TestingState.WaitUpload;
                    StopAudio();
                    return;
                }
            }
            else if (testingState == TestingState.Playing)
            {
                // Playing for more than 3 seconds counts as done. Unless an end callback arrives,
                // the clip stays Playing, which the scan treats as decided, so longer clips are
                // cut off rather than played out.
                if (SRPTime.GetFrameTime() - playBeginTime > 3f)
                {
                    var item = audioItems[curIndex];
                    testingState = TestingState.WaitUpload;
                    consoleText.text = $"跳过音频 {item.path}";
                    StopAudio();
                    return;
                }
            }
        }

        /// <summary>
        /// Requests playback and starts the WaitPlay timeout. The first callback passed is the end
        /// handler and the second is the begin handler.
        /// </summary>
        private void PlayAudio(AudioItem item)
        {
            testingState = TestingState.WaitPlay;
            playBeginTime = SRPTime.GetFrameTime();
            consoleText.text = $"开始下载音频 {item.path}";
            Debug.LogErrorFormat("PlayAudio {0}", item.path);
            audioProfile.PlayAudio(item.path, () =>
            {
                OnPlayEnd(item);
            }, () =>
            {
                OnPlayBegin(item);
            });
        }
        
        /// <summary>
        /// Marks the clip Playing and restarts the clock, so the Playing timeout counts from the
        /// actual start rather than from the request.
        /// </summary>
        private void OnPlayBegin(AudioItem item)
        {
            Debug.LogErrorFormat("PlayAudioBegin {0}", item.path);
            consoleText.text = $"正在播放音频 {item.path}  {curIndex}/{audioItems.Count}";

            testingState = TestingState.Playing;
            item.state = AudioState.Playing;
            playBeginTime = SRPTime.GetFrameTime();
        }

        private void StopAudio()
        {
            audioProfile.StopAudio();
        }
        
        /// <summary>
        /// A clip that reached Playing counts as a success. An end without a begin, with the clip
        /// still PlayCrash, becomes PlayError and is retried on a resumed run. In both cases the
        /// index advances, and the next upload carries the new state.
        /// </summary>
        private void OnPlayEnd(AudioItem item)
        {
            Debug.LogErrorFormat("PlayAudioEnd {0}", item.path);
            consoleText.text = $"播放音频结束 {item.path}  {curIndex}/{audioItems.Count}";

            if (item.state == AudioState.Playing)
            {
                item.state = AudioState.PlaySucc;
            }
            else
            {
                item.state = AudioState.PlayError;
            }
            curIndex++;
            testingState = TestingState.WaitUpload;
        }
        

        /// <summary>
        /// Writes every clip as path#md5#state, the same layout Download parses, and uploads it
        /// under the file name Download reads.
        /// </summary>
        private void Upload()
        {
            testingState = TestingState.Uploading;
            consoleText.text = $"正在上传....";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < audioItems.Count; i++)
            {
                var item = audioItems[i];
                sb.AppendFormat("{0}#{1}#{2}\n", item.path, item.md5, item.state);
            }

            var reportText = sb.ToString();
            string fileName = $"audio_wc05.txt";

            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, reportText, "application/json",
                ReportCallBack);
        }
        
        /// <summary>
        /// A failed upload ends the run in None. A successful upload either finishes the run, when
        /// the index is past the last clip, or goes on to play the clip the scan stopped at.
        /// </summary>
        private void ReportCallBack(bool succ, string info)
        {
            consoleText.text = succ ? "上报成功" : $"上报失败：{info}";
            if (!succ)
            {
                testingState = TestingState.None;
                return;
            }

            if (curIndex >= audioItems.Count)
            {
                testingState = TestingState.None;
                consoleText.text = "Test Finish";
                return;
            }

            testingState = TestingState.ReadyPlay;
        }
    }
}
