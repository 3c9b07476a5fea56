/*
 * Each time the component is enabled, it hands its font type and itself to
 * FontAttachs.TryLoadFont.
 */
using UnityEngine;

namespace SrpEngine.WebGL
{
	//基础字体加载组件
	public class FontAttach : MonoBehaviour
	{
		public enum FontType
		{
			Default,
			ArtFont,
			BuildinMinTTF,
			MainSceneDefaultTTF,
			MaxCount
		}

		public FontType fontType;

		private void OnEnable()
		{
            FontAttachs.TryLoadFont(this.fontType, this);
        }
	}
}
