/*
 * Turns the object to point against a camera's forward direction. Once any camera renders it,
 * OnWillRenderObject aims it at that camera and sets a flag that stops Update from aiming it.
 * Until then, Update uses the assigned camera, or the main camera if none is assigned.
 */
namespace daldarel
{
    using UnityEngine;

    [ExecuteInEditMode]
    public class Billboard : MonoBehaviour
    {
        public Axis axis;
        public enum Axis
        {
            up,
            billboard,
        }

        public Camera cam;

        bool isInRenderer = false;

        Vector3 tmp = Vector3.forward;
        public Vector3 GetAxis(Axis refAxis, Camera camera)
        {
            if (null == camera)
            {
                // With no camera, Vector3.one is returned, which tilts the object diagonally.
                return Vector3.one;
            }
            Vector3 forward = camera.transform.forward;
            if (refAxis == Axis.up)
            {
                // Axis.up drops the vertical part so the object turns only about y.
                forward.y = 0;
            }


            return -(forward.normalized);
        }

        void OnWillRenderObject()
        {
            if (Camera.current != null)
            {
                // Never reset, so from the first render on, only this callback orients the object.
                isInRenderer = true;
                transform.forward = GetAxis(axis, Camera.current);
            }
        }

        void Update()
        {
            if (!isInRenderer)
            {
                if (cam != null)
                {
                    transform.forward = GetAxis(axis, cam);
                }
                else
                {
                    transform.forward = GetAxis(axis, Camera.main);
                }
            }
        }
    }
}
