/*
 * Adds two buttons to a debug panel that start and stop the prefab check and the scene check, and
 * drives whichever one is running from Update. profileState allows only one check at a time; each
 * check's completion callback sets it back to None and resets that button's label. SetView must
 * supply the button template, console text and anchor button before the first Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SrpEngine.Modules;

namespace SrpEngine.WebGL
{ 
    public class WebGLVerifyProfiles : WebGLBaseProfile
    {
        public bool isOpen = false;

        GameObject btnPrefab = null;
        Text consoleText;
        Button parentBtn;

        private List<GameObject> viewList = new List<GameObject>();


        /// <summary>
        /// Buttons are created once; later Starts reactivate them.
        /// </summary>
        private bool isViewCreated = false;

        private Button prefabBtn;
        private Button sceneBtn;

        private WebGLVerifyPrefabProfile verifyPrefab = new WebGLVerifyPrefabProfile();
        private WebGLVerifySceneProfile verifyScene = new WebGLVerifySceneProfile();

        enum ProfileState
        {
            None,         //没开始
            PrefabProfiling,
            SceneProfiling,
        }
        /// <summary>
        /// Defaults to None; clicking one button while the other check runs changes nothing but
        /// that button's label.
        /// </summary>
        private ProfileState profileState;

        public override void Start()
        {
            isOpen = true;
            if (!isViewCreated)
            {
                CreateView();
            }
            else
            {
                foreach (var v in viewList)
                {
                    v.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Reports success at once; a running check is not stopped, but Update no longer advances
        /// it while closed.
        /// </summary>
        public override void Stop(Action<bool, string> callback)
        {
            isOpen = false;
            callback(true, String.Empty);
        }
        public override void SetView(GameObject prefab, Text text, Button _parentBtn)
        {
            btnPrefab = prefab;
            consoleText = text;
            parentBtn = _parentBtn;
        }

        /// <summary>
        /// Passes the focus to both checks; the prefab check places actor objects at it.
        /// </summary>
        public void SetSceneFocusTransform(Transform focusTransform)
        {
            verifyPrefab.SetSceneFocusTransform(focusTransform);
            verifyScene.SetSceneFocusTransform(focusTransform);
        }
        private void CreateView()
        {
            // Clones the template twice under its parent; the template is activated so the clones
            // start active, then hidden again. Sibling indices put the buttons just after
            // parentBtn: with parentBtn at index 3, the prefab button goes to 4 and the scene
            // button to 5.
            Transform prefabParentTrans = btnPrefab.transform.parent;
            btnPrefab.SetActive(true);
            prefabBtn = GameObject.Instantiate<GameObject>(btnPrefab, prefabParentTrans).GetComponent<Button>();
            viewList.Add(prefabBtn.gameObject);
            prefabBtn.GetComponentInChildren<Text>().text = "开始Prefab检测";
            prefabBtn.onClick.AddListener(OnClickPrefabBtn);
            prefabBtn.transform.SetSiblingIndex(parentBtn.transform.GetSiblingIndex() + viewList.Count);

            sceneBtn = GameObject.Instantiate<GameObject>(btnPrefab, prefabParentTrans).GetComponent<Button>();
            viewList.Add(sceneBtn.gameObject);
            sceneBtn.GetComponentInChildren<Text>().text = "开始Scene检测";
            sceneBtn.onClick.AddListener(OnClickSceneBtn);
            sceneBtn.transform.SetSiblingIndex(parentBtn.transform.GetSiblingIndex() + viewList.Count);

            btnPrefab.SetActive(false);
            isViewCreated = true;
        }

        private void OnClickPrefabBtn()
        {
            // Starts the check when idle and stops it when this check is the one running.
            if(ProfileState.None == profileState)
            {
                //开始
                profileState = ProfileState.PrefabProfiling;
                verifyPrefab.Start(consoleText, () =>
                {
                    //结束
                    profileState = ProfileState.None;
                    prefabBtn.GetComponentInChildren<Text>().text = "开始Prefab";
                });
            }
            else if(ProfileState.PrefabProfiling == profileState)
            {
                //结束
                verifyPrefab.Stop();
                profileState = ProfileState.None;
            }

            // The label follows the state after the click.
            prefabBtn.GetComponentInChildren<Text>().text = ( ProfileState.PrefabProfiling == profileState ? "结束Prefab" : "开始Prefab");
        }
        private void OnClickSceneBtn()
        {
            if (ProfileState.None == profileState)
            {
                //开始
                profileState = ProfileState.SceneProfiling;
                verifyScene.Start(consoleText, () =>
                {
                    //结束
                    profileState = ProfileState.None;
                    sceneBtn.GetComponentInChildren<Text>().text = "开始Scene";
                });
            }
            else if (ProfileState.SceneProfiling == profileState)
            {
                //结束
                verifyScene.Stop();
                profileState = ProfileState.None;
            }

            sceneBtn.GetComponentInChildren<Text>().text = (ProfileState.SceneProfiling == profileState ? "结束Scene" : "开始Scene");
        }

        public override void Update()
        {
            if(!isOpen)
            {
                return;
            }

            // Only the running check is advanced; after completion the state is None and neither
            // is called.
            if(ProfileState.PrefabProfiling == profileState)
            {
                verifyPrefab.Update();
            }
            if(ProfileState.SceneProfiling == profileState)
            {
                verifyScene.Update();
            }
        }
    }
} 
