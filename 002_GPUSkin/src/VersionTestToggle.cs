/*
 * Turns the global shader keyword ENABLE_VERSION_TEST on or off from isVersionTest on enable, in
 * edit mode too, and always clears it on disable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VersionTestToggle : MonoBehaviour
{
    [Header("是否开启版号测试")]
    public bool isVersionTest = true;

    
    private void OnEnable()
    {
        if (isVersionTest)
        {
            Shader.EnableKeyword("ENABLE_VERSION_TEST");
        }
        else
        {
            Shader.DisableKeyword("ENABLE_VERSION_TEST");
        }
    }

    private void OnDisable()
    {
        
        Shader.DisableKeyword("ENABLE_VERSION_TEST");
    }
}
