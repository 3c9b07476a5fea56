/*
 * Checks the loaded scene under the root object "Main" and reports problems it finds through Unity
 * error logs. When GameRoot.Instance exists, it also raises a Lua warning for the effect and
 * collider checks. CheckScene stores the high-performance flag before anything else, because the
 * water check reads it, and then runs the checks in a fixed order. The effect check requires each
 * active ParticleSystem under Main to have a Game.GameObjectAttach on itself or an ancestor. The
 * collider check flags any Collider under Main/Models, and the water check flags one water shader
 * on devices without high performance. Nothing in the scene is changed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SrpEngine;

/// <summary>
/// 场景优化辅助
/// </summary>
public class SceneOptimizeHelper
{
    /// <summary>
    /// 是否允许设备高性能
    /// </summary>
    private bool isAllowHighPerformance;

    /// <summary>
    /// 检查场景配置
    /// </summary>
    public void CheckScene(bool isAllowHighPerformance)
    {
        // Must be assigned before CheckWater runs, since that method decides whether to check at
        // all from this field.
        this.isAllowHighPerformance = isAllowHighPerformance;

        //检查场景模型配置
        CheckSceneModel();

        //粒子特效，严禁使用 AttachGameObject 以外的途径加载
        CheckSceneEffect();

        //检查场景模型下是否存在碰撞器组件
        CheckComponents();

        //检查水面
        CheckWater();
    }

    /// <summary>
    /// 检查场景模型配置
    /// </summary>
    private void CheckSceneModel()
    {

    }

    /// <summary>
    /// 粒子特效，严禁使用 AttachGameObject 以外的途径加载
    /// </summary>
    private void CheckSceneEffect()
    {
        GameObject root = GameObject.Find("Main");
        // Only a top-level Main is checked; a Main that has a parent is skipped entirely.
        if (null == root || null != root.transform.parent)
        {
            //场景编辑器下 不做特效检测, 加载场景方式多样
            return;
        }
        // The default overload skips inactive objects and includes Main itself, so disabled
        // effects are not reported.
        var sceneEffects = root.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < sceneEffects.Length; i++)
        {
            // GetComponentInParent looks at the particle's own object first and then its
            // ancestors, so an attach component on the effect object itself also satisfies the
            // rule.
            var attachGo = sceneEffects[i].GetComponentInParent<Game.GameObjectAttach>();
            if (null == attachGo)
            {
                // One error and one warning are raised per offending particle system, so three
                // unattached systems give three of each.
                Debug.LogErrorFormat("场景中的粒子特效请严格使用GameObjectAttach来加载，通知特效处理, {0},   {1}",
                    GetGameObjectHierarchyPath(sceneEffects[i].transform),
                    SceneManager.GetActiveScene().name);
                //策划的场景中容易引入的问题，这里ugui添加提示
                if (GameRoot.Instance)
                {
                    GameRoot.AddLuaWarning("场景中的特效请严格使用GameObjectAttach来加载，通知特效处理", "Normal");
                }
            }
        }
    }

    /// <summary>
    /// 当前GO在场景的层级路径
    /// </summary>
    private string GetGameObjectHierarchyPath(Transform tr)
    {
        // Recursion ends at a root transform; for Fire under Effects under Main the result builds
        // up as "Main/Effects/Fire".
        if (null == tr.parent)
        {
            return tr.name;
        }
        return GetGameObjectHierarchyPath(tr.parent) + "/" + tr.name;
    }

    /// <summary>
    /// 检查水面
    /// </summary>
    private void CheckWater()
    {
        // The water check only applies when high performance is not allowed.
        if (!isAllowHighPerformance)
        {
            // GameObject.Find with a path only finds active objects, so an inactive Waters node
            // ends the check.
            GameObject go = GameObject.Find("Main/Waters");
            if (null == go)
            {
                return;
            }

            //场景一健配置检查
            var renderers = go.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                // A renderer under Waters without a shared material is skipped.
                if (null != renderers[i].sharedMaterial && renderers[i].sharedMaterial.shader.name == "Water/RefractWaveWater")
                {
                    // Logged once per matching renderer, with the renderer's own name rather than
                    // its full path.
                    Debug.LogErrorFormat("场景中的水请不要再使用RefractWaveWater, {0},   {1}", renderers[i].name, SceneManager.GetActiveScene().name);
                }
            }
        }
    }

    /// <summary>
    /// 检查场景模型下是否存在碰撞器组件
    /// </summary>
    private void CheckComponents()
    {
        // A single Collider anywhere under Models, including on Models itself, produces one error,
        // however many colliders there are.
        GameObject modelParent = GameObject.Find("Main/Models");
        //存在带有碰撞器的物件 则存在策划放置的整个场景为一个gameobject的情况。
        if (null != modelParent && null != modelParent.GetComponentInChildren<Collider>())
        {
            Debug.LogErrorFormat("场景中存在非法组件，请通知地编 进行一健优化{0}", SceneManager.GetActiveScene().name);
            //策划的场景中容易引入的问题，这里ugui添加提示
            if (GameRoot.Instance)
            {
                GameRoot.AddLuaWarning("场景中存在非法组件，请通知美术进行一健优化", "Normal");
            }
        }
    }
}
