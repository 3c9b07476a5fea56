/*
 * Each frame writes this object's position into slot 0 of a ten-element array and publishes the
 * array globally for shaders.
 */
using UnityEngine;

public class YYGrassPos : MonoBehaviour
{
    private void Start()
    {
       
    }
    /// <summary>
    /// Slots 1 to 9 are never written and stay zero vectors.
    /// </summary>
    Vector4[] obstaclePositions = new Vector4[10];

    private void Update()
    {
        // 获取障碍物的位置

        obstaclePositions[0] = transform.position;

        // 将障碍物位置数组传递给 Shader
        Shader.SetGlobalFloat("_PositionArray", 1.0f); // 传递障碍物数量
        Shader.SetGlobalVectorArray("_ObstaclePositions", obstaclePositions); // 传递障碍物位置数组

    }
}
