/*
 * Picks a random emission position and orientation for an emitter shape. GetEmitterDir dispatches
 * on ShapeType to one helper, and any unlisted value falls back to the sphere. Each helper draws
 * values from GPUParticleCore.GetRandomNumb and returns a position offset from the emitter centre.
 * It also returns a rotation-only matrix that turns a reference axis onto the chosen direction: up
 * for sphere, hemisphere and cone, forward for circle and edge.
 */
using Unity.Mathematics;
using UnityEngine;
namespace SrpEngine.Particle {
    /// <summary>
    /// 这里计算获得的位置与矩阵和普通粒子不同 不会执行动画
    /// 而是固定位置
    /// </summary>
    public class ShapEmitter {
        public static void GetEmitterDir(ShapeType shapType, float radius, float angle, out Vector3 pos, out Matrix4x4 posRotationMatrix) {
            switch (shapType) {
                case ShapeType.Circle:
                    Circle(radius, out pos, out posRotationMatrix);
                    break;
                case ShapeType.Cone:
                    Cone(radius, angle, out pos, out posRotationMatrix);
                    break;
                case ShapeType.Edge:
                    Edge(radius, out pos, out posRotationMatrix);
                    break;
                case ShapeType.HemiSphere:
                    HemiSphereEmitter(radius, out pos, out posRotationMatrix);
                    break;
                case ShapeType.Sphere:
                    SphereEmitter(radius, out pos, out posRotationMatrix);
                    break;
                default:
                    SphereEmitter(radius, out pos, out posRotationMatrix);
                    break;
            }
        }

        private static void SphereEmitter(float radius, out Vector3 pos, out Matrix4x4 posRotationMatrix) {
            var dir = new Vector3(
                GPUParticleCore.GetRandomNumb() - 0.5f,
                GPUParticleCore.GetRandomNumb() - 0.5f,
                GPUParticleCore.GetRandomNumb() - 0.5f);

            // After normalising, only the direction remains, and a separate random factor scales
            // the radius for pos. If all three components are zero, Unity's normalized returns the
            // zero vector.
            dir = dir.normalized;
            pos = dir * radius * GPUParticleCore.GetRandomNumb();
            posRotationMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.FromToRotation(Vector3.up, dir), Vector3.one);
        }

        private static void HemiSphereEmitter(float radius, out Vector3 pos, out Matrix4x4 posRotationMatrix) {
            // Unlike the sphere, y is not shifted by -0.5, which keeps directions in the upper
            // half whenever GetRandomNumb returns non-negative values.
            var dir = new Vector3(
                GPUParticleCore.GetRandomNumb() - 0.5f,
                GPUParticleCore.GetRandomNumb(),
                GPUParticleCore.GetRandomNumb() - 0.5f);

            dir = dir.normalized;
            
            pos = dir * radius * GPUParticleCore.GetRandomNumb();
            posRotationMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.FromToRotation(Vector3.up, dir), Vector3.one);
        }

        private static void Cone(float radius, float angle, out Vector3 pos, out Matrix4x4 posRotationMatrix) {
            var posDir = new Vector3(GPUParticleCore.GetRandomNumb() - 0.5f, 0, GPUParticleCore.GetRandomNumb() - 0.5f); // 在圆中随机取一个顶点
            posDir = posDir.normalized;
            var radiusScale = radius * GPUParticleCore.GetRandomNumb(); // 在长度上引入随机因子使cs在圆中中分布更均匀
            pos = posDir * radiusScale; // 最终发射cs相对于圆心的位移(圆底边为基准)  
            
            // At angle 25, 1/tan(25°) ≈ 2.14, so the radial direction (1,0,0) becomes (1,2.14,0).
            // After normalising it points about 25 degrees off the up axis.
            posDir.y = 1 / Mathf.Tan(angle / 180.0f * 3.1415926f); // 通过角度换算出向上的轴值大小
            posDir = posDir.normalized; // 重新归一化

            var globScale = GPUParticleCore.GetRandomNumb(); // cs预览效果显示圆锥有走最右边情况，在全局插值中引入大小变化随机因子使其圆锥向中轴随机靠近。平衡最右边突出过大的情况

            // Example: a draw of 0.5 squares to 0.25, so the direction moves a quarter of the way
            // toward up before it becomes the rotation target.
            globScale *= globScale; // 概率函数(opacity效果)，在最右边聚集的几率更小（通过此方法实现）
            posDir = Vector3.Lerp(posDir, Vector3.up, globScale); // 向 Vector3.up 方向进行偏移 通过数值越大越靠近 Vector3.up .

            posRotationMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.FromToRotation(Vector3.up, posDir), Vector3.one);
        }

        private static void Circle(float radius, out Vector3 pos, out Matrix4x4 posRotationMatrix) {
            var dir = new Vector3(
              GPUParticleCore.GetRandomNumb() - 0.5f,
              0,
              GPUParticleCore.GetRandomNumb() - 0.5f
              );
            dir = dir.normalized;
            // Unlike the sphere, pos lies exactly on the ring at the given radius, and the matrix
            // rotates forward rather than up onto the direction.
            pos = dir * radius;
            posRotationMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.FromToRotation(Vector3.forward, dir), Vector3.one);
        }

        private static void Edge(float radius, out Vector3 pos, out Matrix4x4 posRotationMatrix) {
            // Because the direction is fixed to forward, FromToRotation(forward, forward) is the
            // identity, so the matrix is always the identity. Only the x component of pos varies,
            // as radius times twice the shifted random number.
            Vector3 posDir = new Vector3(0, 0, 1);

            pos = new Vector3(radius * (GPUParticleCore.GetRandomNumb() - 0.5f) * 2,  // x
                                           0,
                                           0);
            posRotationMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.FromToRotation(Vector3.forward, posDir), Vector3.one);
        }
    }
}
