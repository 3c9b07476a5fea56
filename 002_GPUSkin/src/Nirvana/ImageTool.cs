/*
 * Access to the device photo album. A WebGL page has no album and no album permission, so the
 * permission is never granted and saving reports failure through the callback.
 */
using System;

namespace Nirvana
{
    public static class ImageTool
    {
        private const string NoAlbum = "photo album not available on this platform";

        public static bool IsPhotoPurview()
        {
            return false;
        }

        public static void RequestPhotoPurview(Action<bool, string> callback)
        {
            callback?.Invoke(false, NoAlbum);
        }

        public static void AddToPhoto(string path, Action<bool, string> callback)
        {
            callback?.Invoke(false, NoAlbum);
        }
    }
}
