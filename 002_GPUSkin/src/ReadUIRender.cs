/*
 * Copies what is on screen over a UI region into a new texture shown by this RawImage. The first
 * LateUpdate with m_status false sets it and starts a capture, and ForceRefresh captures again on
 * demand. The capture waits for the end of the frame so the frame is fully rendered before
 * ReadPixels reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;



[RequireComponent(typeof(RawImage))]
public class ReadUIRender : MonoBehaviour
{
    public bool m_status;
    public RectTransform m_UIRectRender;

    private RawImage m_rawImage;
    private Texture2D m_texture;

    private Camera m_UICamera;
    private WaitForEndOfFrame m_WaitForEndOfFrame;

    void Start()
    {
        GameObject uiCameraGo = GameObject.Find("GameRoot/UICamera");
        m_UICamera = uiCameraGo.GetComponent<Camera>();

        m_WaitForEndOfFrame = new WaitForEndOfFrame();

        m_rawImage = GetComponent<RawImage>();
    }

    void LateUpdate()
    {
        if (m_status)
            return;

        m_status = true;

        ForceRefresh();
    }

    public void ForceRefresh()
    {
        StartCoroutine(CaptureRect());
    }

    IEnumerator CaptureRect()
    {
        yield return m_WaitForEndOfFrame;

        int width = (int)m_UIRectRender.rect.width;
        int height = (int)m_UIRectRender.rect.height;
        Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);

        Vector3 pos = m_UICamera.WorldToScreenPoint(m_UIRectRender.position);
        float x = pos.x;
        float y = pos.y;

        // Reads width by height pixels up and to the right of the screen point of the region's
        // pivot, with sizes truncated to whole pixels; each capture makes a new texture.
        texture.ReadPixels(new Rect(x, y, (float)width, (float)height), 0, 0);
        texture.Apply();
        if (m_texture != null)
            Destroy(m_texture);
        m_texture = texture;
        m_rawImage.texture = texture;
        m_rawImage.SetMaterialDirty();
    }
}
