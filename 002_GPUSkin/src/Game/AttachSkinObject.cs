/*
 * Awake snapshots every child SkinnedMeshRenderer's bone array and root bone once, and ResetBone
 * later writes that snapshot back onto each renderer. ResetBone reads the list Awake builds, so it
 * must run after Awake.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Game
{
    /// <summary>
    /// 挂载骨骼模型  目前只支持这种骨骼形式
    /// </summary>
    public sealed class AttachSkinObject : MonoBehaviour
    {
        /// <summary>
        /// Holds one renderer's saved bone array and root bone; the constructor copies the
        /// transforms into a new array element by element.
        /// </summary>
        private struct Bone {
            public SkinnedMeshRenderer mesh;
            public Transform[] bones;
            public Transform rootBone;
            public Bone(SkinnedMeshRenderer mesh, Transform[] transforms, Transform rootBone) {
                this.mesh = mesh;
                this.rootBone = rootBone;
                this.bones = new Transform[transforms.Length];
                for (int i = 0; i < transforms.Length; i++) {
                    this.bones[i] = transforms[i];
                }
            }
        }


        private List<Bone> boneList;

        private void Awake() {
            // The null check means the snapshot is taken only once, on the first Awake.
            if (boneList == null) {
                boneList = new List<Bone>();
                var meshs = this.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (var mesh in meshs) {
                    boneList.Add(new Bone(mesh, mesh.bones, mesh.rootBone));
                }
            }
        }

        public void ResetBone() {
            // Assigns the saved arrays back, undoing any bone or root-bone changes made since
            // Awake.
            foreach (var bone in boneList) {
                var mesh = bone.mesh;
                mesh.bones = bone.bones;
                mesh.rootBone = bone.rootBone;
            }
        }
    }
}
