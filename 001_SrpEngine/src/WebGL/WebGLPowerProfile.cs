#if UNITY_WEBGL
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using SrpEngine.Modules;
using UnityEngine.UI;
using System;
using System.Text;

namespace SrpEngine.WebGL
{
    public class WebGLPowerProfile : WebGLBaseProfile
    {
        private class RecordItem
        {
            public string desc; //描述
            public float startTime; //开始时间
            public float endTime; //结束时间
            public string startTimeStr; //开始时间
            public string endTimeStr; //结束时间
            public long startPower; //开始电量
            public long endPower; //结束电量
        }

        GameObject btnPrefab;
        Text consoleText;
        Button parentBtn;
        float pixelRatioScale = 1;
        int pixelRatioScaleDir = -1;
        bool isLuaGC = true;
        List<string> downloadABNameList = new List<string>();
        List<GameObject> viewList = new List<GameObject>();
        List<RecordItem> recordList = new List<RecordItem>();
        int testingReportTime = 3600;
        bool isViewCreated;
        bool isOpen;

        public override void Start()
        {
            isOpen = true;
            //挂到作弊按钮上
            if (!isViewCreated)
            {
                CreateView();
            }
            else
            {
                foreach (var view in viewList)
                {
                    view.SetActive(true);
                }
            }
        }

        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            foreach (var view in viewList)
            {
                view.SetActive(false);
            }
            callback(true, string.Empty);
        }

        public bool IsOpen()
        {
            return isOpen;
        }

        /// <summary>
        /// 把场景中的view放过来
        /// </summary>
        public override void SetView(GameObject prefab, Text text, Button _parentBtn)
        {
            btnPrefab = prefab;
            consoleText = text;
            parentBtn = _parentBtn;
        }

        private void CreateView()
        {
            Transform parent = btnPrefab.transform.parent;
            btnPrefab.SetActive(true);

            int siblingIndex = parentBtn.transform.GetSiblingIndex();
            //场景隐藏切换
            sceneVisibiltiyBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(sceneVisibiltiyBtn.gameObject);
            sceneVisibiltiyBtn.transform.SetSiblingIndex(siblingIndex + viewList.Count);
            sceneVisibiltiyBtn.GetComponentInChildren<Text>().text = "隐藏场景";
            sceneVisibiltiyBtn.onClick.AddListener(OnClickSceneVisibilityBtn);
            sceneVisible = true;

            //特效隐藏切换
            effectVisibiltiyBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(effectVisibiltiyBtn.gameObject);
            effectVisibiltiyBtn.transform.SetSiblingIndex(siblingIndex + viewList.Count);
            effectVisibiltiyBtn.GetComponentInChildren<Text>().text = "隐藏特效";
            effectVisibiltiyBtn.onClick.AddListener(OnClickEffectVisibilityBtn);
            effectVisible = true;

            //角色隐藏切换
            roleVisibiltiyBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(roleVisibiltiyBtn.gameObject);
            roleVisibiltiyBtn.transform.SetSiblingIndex(siblingIndex + viewList.Count);
            roleVisibiltiyBtn.GetComponentInChildren<Text>().text = "隐藏角色";
            roleVisibiltiyBtn.onClick.AddListener(OnClickRoleVisibilityBtn);
            roleVisible = true;

            //UI隐藏切换
            uiVisibiltiyBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(uiVisibiltiyBtn.gameObject);
            uiVisibiltiyBtn.transform.SetSiblingIndex(siblingIndex + viewList.Count);
            uiVisibiltiyBtn.GetComponentInChildren<Text>().text = "隐藏UI";
            uiVisibiltiyBtn.onClick.AddListener(OnClickUIVisibilityBtn);
            uiVisible = true;

            //分辨率切换
            defaultPixelRatio = WebGLProfiles.GetPixelRatio();

            pixelRatioBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(pixelRatioBtn.gameObject);
            pixelRatioBtn.transform.SetSiblingIndex(siblingIndex + viewList.Count);
            pixelRatioBtn.GetComponentInChildren<Text>().text = string.Format("PixelRatio({0})", defaultPixelRatio.ToString("0.0"));
            pixelRatioBtn.onClick.AddListener(OnClickPixelRationBtn);

            overrideMaterialBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(overrideMaterialBtn.gameObject);
            overrideMaterialBtn.transform.SetSiblingIndex(siblingIndex + viewList.Count);
            overrideMaterialBtn.GetComponentInChildren<Text>().text = "替换Material";
            overrideMaterialBtn.onClick.AddListener(OnClickOverrideMaterialBtn);

            overdrawMaterialBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(overdrawMaterialBtn.gameObject);
            overdrawMaterialBtn.transform.SetSiblingIndex(siblingIndex + viewList.Count);
            overdrawMaterialBtn.GetComponentInChildren<Text>().text = "开启Overdraw";
            overdrawMaterialBtn.onClick.AddListener(OnClickOverdrawMaterialBtn);

            //luaGC切换
            luaGCBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(luaGCBtn.gameObject);
            luaGCBtn.transform.SetSiblingIndex(siblingIndex + viewList.Count);
            luaGCBtn.GetComponentInChildren<Text>().text = "暂停LuaGC";
            luaGCBtn.onClick.AddListener(OnClickLuaGCBtn);
            isLuaGC = true;

            //下载测试
            startDownloadBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(startDownloadBtn.gameObject);
            startDownloadBtn.transform.SetSiblingIndex(siblingIndex + viewList.Count);
            startDownloadBtn.GetComponentInChildren<Text>().text = "开始下载";
            startDownloadBtn.onClick.AddListener(OnClickDownloadBtn);
            isDownloading = false;

            //加载接口测试
            startLoadBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(startLoadBtn.gameObject);
            startLoadBtn.transform.SetSiblingIndex(siblingIndex + viewList.Count);
            startLoadBtn.GetComponentInChildren<Text>().text = "开始加载";
            startLoadBtn.onClick.AddListener(OnClickLoadBtn);
            isLoading = false;

            //功耗测试
            testingBtn = UnityEngine.Object.Instantiate(btnPrefab, parent).GetComponent<Button>();
            viewList.Add(testingBtn.gameObject);
            testingBtn.transform.SetSiblingIndex(siblingIndex + viewList.Count);
            testingBtn.GetComponentInChildren<Text>().text = "开始Testing";
            testingBtn.onClick.AddListener(OnClickTestingBtn);
            testingState = TestingState.None;

            btnPrefab.SetActive(false);
            isViewCreated = true;
        }
        Button sceneVisibiltiyBtn; //场景隐藏/显示
        bool sceneVisible;
        private void OnClickSceneVisibilityBtn()
        {
            sceneVisible = !sceneVisible;
            sceneVisibiltiyBtn.GetComponentInChildren<Text>().text = sceneVisible ? "隐藏场景" : "显示场景";
            Renderers.SetForceRenderingOffInPowerTesting(Renderers.RendererTag.Scene, !sceneVisible);
        }

        Button effectVisibiltiyBtn; //特效隐藏/显示
        bool effectVisible;
        private void OnClickEffectVisibilityBtn()
        {
            effectVisible = !effectVisible;
            effectVisibiltiyBtn.GetComponentInChildren<Text>().text = effectVisible ? "隐藏特效" : "显示特效";
            Renderers.SetForceRenderingOffInPowerTesting(Renderers.RendererTag.Effect, !effectVisible);
        }

        Button roleVisibiltiyBtn; //角色隐藏/显示
        bool roleVisible;
        private void OnClickRoleVisibilityBtn()
        {
            roleVisible = !roleVisible;
            roleVisibiltiyBtn.GetComponentInChildren<Text>().text = roleVisible ? "隐藏角色" : "显示角色";
            Renderers.SetForceRenderingOffInPowerTesting(Renderers.RendererTag.Actor, !roleVisible);
        }

        Button uiVisibiltiyBtn; //UI隐藏/显示
        bool uiVisible;
        private void OnClickUIVisibilityBtn()
        {
            uiVisible = !uiVisible;
            uiVisibiltiyBtn.GetComponentInChildren<Text>().text = uiVisible ? "隐藏UI" : "显示UI";
            MainCamerCullUIs.SetAllForceRenderingOff(!uiVisible);
        }

        Button pixelRatioBtn;
        float defaultPixelRatio;
        private void OnClickPixelRationBtn()
        {
            pixelRatioScale = pixelRatioScale + pixelRatioScaleDir * 0.1f;
            if (pixelRatioScaleDir == -1 && pixelRatioScale <= 0.1)
            {
                pixelRatioScaleDir = 1;
            }
            else if (pixelRatioScaleDir == 1 && pixelRatioScale >= 1.0f)
            {
                pixelRatioScaleDir = -1;
            }
            float setRatio = pixelRatioScale * defaultPixelRatio;
            WebGLProfiles.SetPixelRatio(setRatio);

            pixelRatioBtn.GetComponentInChildren<Text>().text = string.Format("PixelRatio {0}", setRatio.ToString("0.0"));
        }

        Button overrideMaterialBtn;
        bool isUseOverrideMaterial;
        private void OnClickOverrideMaterialBtn()
        {
            isUseOverrideMaterial = !isUseOverrideMaterial;
            if (isUseOverrideMaterial)
            {
                var ab = WebGLBundleCache.GetAssetBundle("shaders");
                RenderPipelineUtil.SetOverrideMaterial(ab.LoadAsset<Material>("unlitopaquemat.mat"), ab.LoadAsset<Material>("unlittransparentmat.mat"));
            }
            else
            {
                RenderPipelineUtil.SetOverrideMaterial(null, null);
            }

            overrideMaterialBtn.GetComponentInChildren<Text>().text = isUseOverrideMaterial ? "恢复Material" : "替换Material";
        }

        Button overdrawMaterialBtn;
        bool isUseOverdrawMaterial;
        private void OnClickOverdrawMaterialBtn()
        {
            isUseOverdrawMaterial = !isUseOverdrawMaterial;
            if (isUseOverdrawMaterial)
            {
                var ab = WebGLBundleCache.GetAssetBundle("shaders");
                RenderPipelineUtil.SetOverdrawMaterial(ab.LoadAsset<Material>("overdrawtmat.mat"));
            }
            else
            {
                RenderPipelineUtil.SetOverdrawMaterial(null);
            }

            overdrawMaterialBtn.GetComponentInChildren<Text>().text = isUseOverdrawMaterial ? "结束Overdraw" : "开启Overdraw";
        }

        Button luaGCBtn;
        private void OnClickLuaGCBtn()
        {
            isLuaGC = !isLuaGC;
            luaGCBtn.GetComponentInChildren<Text>().text = isLuaGC ? "暂停LuaGC" : "恢复LuaGC";
            WebGLProfiles.SetLuaGCState(isLuaGC);
        }

        Button startDownloadBtn;
        bool isDownloading;
        int downloadIndex;
        int downloadingCount;
        int totalDownloadCount;
        long totalDownloadSize;
        private void OnClickDownloadBtn()
        {
            isDownloading = !isDownloading;
            startDownloadBtn.GetComponentInChildren<Text>().text = isDownloading ? "停止下载" : "开始下载";
            if (isDownloading)
            {
                downloadIndex = 0;
                downloadingCount = 0;
                totalDownloadCount = 0;
                totalDownloadSize = 0;
                downloadABNameList.Clear();
                foreach (var kv in WebGLAssetBundleManifest.abMd5Dic)
                {
                    downloadABNameList.Add(kv.Key);
                }
            }
        }

        void InternalDownloadAb()
        {
            while (downloadingCount <= 5 && downloadABNameList.Count > 0)
            {
                downloadingCount++;
                downloadIndex = downloadIndex + 1 >= downloadABNameList.Count ? 0 : downloadIndex + 1;
                WebGLLoadUtility.StealDownload(downloadABNameList[downloadIndex], true, (string abName, bool isSucc) =>
                {
                    totalDownloadCount++;
                    totalDownloadSize += WebGLAssetBundleManifest.TryGetABSize(abName);
                    downloadingCount--;
                }, 1);
            }
        }

        Button startLoadBtn;
        bool isLoading;
        private void OnClickLoadBtn()
        {
            isLoading = !isLoading;
            startLoadBtn.GetComponentInChildren<Text>().text = isLoading ? "停止加载" : "开始加载";
            if (isLoading)
            {
                UIViewStealLoad.Testing();
            }
        }

        Button testingBtn;
        TestingState testingState = TestingState.None;
        enum TestingState
        {
            None,
            Testing,
            Uploading,
            UploadFail,
            UploadSucc,
        };
        private void OnClickTestingBtn()
        {
            if (testingState == TestingState.None)
            {
                testingBtn.GetComponentInChildren<Text>().text = "停止并上报";
                testingState = TestingState.Testing;
                RecordItem item = new RecordItem();
                item.startTime = SRPTime.GetFrameTime();
                item.startTimeStr = DateTime.Now.ToLongTimeString();
                item.startPower = 100;
                WebGLProfiles.GetSystemBatteryAsync((int battery) => { item.startPower = battery; });
                recordList.Add(item);
            }
            else if (testingState == TestingState.Testing || testingState == TestingState.UploadFail)
            {
                StopAndRepot();
            }
        }

        void StopAndRepot(System.Action<bool, string> callback = null)
        {
            if(testingState == TestingState.None)
            {
                callback(true, "");
                return;
            }

            bool isRetry = testingState == TestingState.UploadFail;
            testingState = TestingState.Uploading;
            WebGLProfiles.GetSystemBatteryAsync((int battery) =>
            {
                RecordItem item = recordList[recordList.Count - 1];
                if (!isRetry)
                {
                    item.endTime = SRPTime.GetFrameTime();
                    item.endTimeStr = DateTime.Now.ToLongTimeString();
                    item.endPower = battery;
                    item.desc = string.Format("PixelRatio:{0}; ", WebGLProfiles.GetPixelRatio());
                    if (!sceneVisible)
                    {
                        item.desc += "隐藏场景; ";
                    }

                    if (!roleVisible)
                    {
                        item.desc += "隐藏角色; ";
                    }

                    if (!effectVisible)
                    {
                        item.desc += "隐藏特效; ";
                    }

                    if (!uiVisible)
                    {
                        item.desc += "隐藏UI; ";
                    }
                }

                testingState = TestingState.Uploading;
                testingBtn.GetComponentInChildren<Text>().text = "上报中";
                consoleText.text = string.Format("正在上传，请稍候...");
                Report((bool succ, string info) => {
                    consoleText.text = succ ? "上传成功" : "上传失败";
                    testingBtn.GetComponentInChildren<Text>().text = succ ? "开始Testing" : "继续上报";
                    testingState = succ ? TestingState.None : TestingState.UploadFail;
                    if(null != callback)
                    {
                        callback(succ, info);
                    }
                });
            });
        }

        StringBuilder consoleSb = new StringBuilder();

        public override void Update()
        {
            if (!isOpen)
            {
                return;
            }

            consoleSb.Clear();
            if (isDownloading)
            {
                InternalDownloadAb();
                consoleSb.AppendFormat("下载总个数：{0}个, 大小：{1}M", totalDownloadCount, totalDownloadSize / 1024 / 1024);
            }

            if (testingState == TestingState.Testing)
            {
                float now = SRPTime.GetFrameTime();
                consoleSb.AppendFormat("当前收集时间:{0}s", (int)(now - recordList[recordList.Count - 1].startTime));
                if (now - recordList[recordList.Count - 1].startTime >= testingReportTime)
                {
                    StopAndRepot();
                }
            }

            if (consoleSb.Length > 0)
            {
                consoleText.text = consoleSb.ToString();
            }
        }

        private void Report(Action<bool, string> callback)
        {
            string fileName = string.Format("{0}_power.csv", WebGLProfiles.GetTitle());
            StringBuilder sb = new StringBuilder();
            sb.Append("开始时间, 结束时间, 开始电量, 结束电量, 耗时(min), 耗电, 平均值, 描述,\n");
            for (int i = 0; i<recordList.Count; i ++)
            {
                RecordItem item = recordList[i];
                float time = (item.endTime - item.startTime)/ 60;
                long power = item.endPower - item.startPower;
                float totalPower = 1f * power/ (1f * time);
                sb.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}\n", 
                    item.startTimeStr, item.endTimeStr, 
                    item.startPower, item.endPower, (int)time, power, totalPower, 
                    item.desc
                    );
            }
            WebGLLoadUtility.iWebglLoad.UploadFile(fileName, sb.ToString(), "application/csv", callback);
        }
    }
}
#endif
