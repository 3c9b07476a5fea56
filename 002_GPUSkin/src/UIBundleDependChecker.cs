/*
 * Editor-created asset holding a list of paired prefab and atlas folder references; nothing here
 * reads or checks the pairs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "UIBundleDependChecker", menuName = "Checker/UIBundleDependChecker")]
public class UIBundleDependChecker : ScriptableObject
{
    [System.Serializable]
    public struct UIDependItem
    {
        public UnityEngine.Object prefabFloder;
        public UnityEngine.Object atlasFloder;
    }
    public List<UIDependItem> list;
}
