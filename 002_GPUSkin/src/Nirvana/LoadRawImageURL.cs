/*
 * Shows an image downloaded from a URL in the RawImage on this object. The image loads when the
 * component is enabled and again whenever URL is set to a new address; url is the address itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nirvana
{
    [RequireComponent(typeof(RawImage))]
    public sealed class LoadRawImageURL : MonoBehaviour
    {
        public string url;

        public string URL
        {
            get { return url; }
            set
            {
                if (url == value) return;
                url = value;
                if (isActiveAndEnabled) Load();
            }
        }

        private void OnEnable()
        {
            Load();
        }

        private void Load()
        {
            var image = GetComponent<RawImage>();
            if (image != null) image.LoadUrlImg(url);
        }
    }
}
