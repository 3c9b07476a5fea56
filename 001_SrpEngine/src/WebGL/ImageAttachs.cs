/*
 * Keeps the set of ImageAttach components still waiting for a sprite and polls them on each Update
 * call. It drops each one whose UpdateLoadSprite returns true or that has been destroyed.
 */
namespace SrpEngine.WebGL
{
    using System.Collections.Generic;

    public static class ImageAttachs
    {
        private static HashSet<ImageAttach> updateAttachSet = new HashSet<ImageAttach>();
        private static HashSet<ImageAttach> waitAddAttachSet = new HashSet<ImageAttach>();
        private static HashSet<ImageAttach> waitDelAttachSet = new HashSet<ImageAttach>();

        /// <summary>
        /// Adds and removes are staged in wait sets and applied at the start of Update. Calls made
        /// from inside the polling loop, such as a load callback calling LoadSprite, therefore
        /// never change updateAttachSet while it is being enumerated. Between an add and a remove
        /// of the same component, the later call wins.
        /// </summary>
        public static void AddImageAttach(ImageAttach attach)
        {
            waitDelAttachSet.Remove(attach);
            waitAddAttachSet.Add(attach);
        }

        public static void RemoveImageAttach(ImageAttach attach)
        {
            waitAddAttachSet.Remove(attach);
            waitDelAttachSet.Add(attach);
        }

        public static void OnGameStop()
        {
            ImageAttachs.updateAttachSet.Clear();
            ImageAttachs.waitAddAttachSet.Clear();
            ImageAttachs.waitDelAttachSet.Clear();
        }

        public static void Update()
        {
            foreach (ImageAttach attach in waitAddAttachSet)
            {
                updateAttachSet.Add(attach);
            }
            waitAddAttachSet.Clear();

            foreach (ImageAttach attach in waitDelAttachSet)
            {
                updateAttachSet.Remove(attach);
            }
            waitDelAttachSet.Clear();

            foreach (ImageAttach attach in updateAttachSet)
            {
                // A destroyed component compares equal to null under Unity's equality, so it is
                // dropped here.
                if ((null == attach) || attach.UpdateLoadSprite(false))
                {
                    waitDelAttachSet.Add(attach);
                }
            }

            foreach (ImageAttach attach in waitDelAttachSet)
            {
                updateAttachSet.Remove(attach);
            }
            waitDelAttachSet.Clear();
        }
    }
}
