/*
 * Extension helpers that reset a RectTransform's scale and rotation and read the size of its rect.
 */
using UnityEngine;


namespace Game
{
    public static class RectTransformExtensions
    {
        /// <summary>
        /// Only scale and rotation change; position, anchors, pivot and size stay as they were.
        /// </summary>
        public static void Reset(this RectTransform rectTransform)
        {
            rectTransform.localScale = Vector3.one;
            rectTransform.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// Width, height and size come from rect, the rectangle in the transform's own local space.
        /// </summary>
        public static float GetHeight(this RectTransform rectTransform)
        {
            return rectTransform.rect.height;
        }

        public static float GetWidth(this RectTransform rectTransform)
        {
            return rectTransform.rect.width;
        }

        public static Vector2 GetSize(this RectTransform rectTransform)
        {
           return rectTransform.rect.size;
        }

    }

}
