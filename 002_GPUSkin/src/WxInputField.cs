/*
 * Connects a UI InputField to WxInputFieldKeyboard. A click shows the keyboard for the field.
 * Leaving the field while it is unfocused, or destroying the component, hides the keyboard. On the
 * web channel the component also makes sure a WebGLInput is present.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SrpEngine;
using WebGLSupport;

[RequireComponent(typeof(InputField))]
public class WxInputField : MonoBehaviour, IPointerClickHandler, IPointerExitHandler
{
	private InputField input;

	void Awake()
    {
		if(WebGLChannelAgent.IsWeb()){
			this.gameObject.GetOrAddComponent<WebGLInput>();
		}
    }

	void OnEnable()
	{
		this.input = this.GetComponent<InputField>();
	}

	void OnDestroy()
	{
        WxInputFieldKeyboard.HideKeyboard(this.input);
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        WxInputFieldKeyboard.ShowKeyboard(this.input);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Keeps the keyboard open while the field has focus, even after the pointer leaves.
        if (!this.input.isFocused)
        {
            WxInputFieldKeyboard.HideKeyboard(this.input);
        }
    }
}
