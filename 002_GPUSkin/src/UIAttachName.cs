/*
 * Keeps a name label on its target by converting the target's world position into the label
 * parent's local space, and copies an optional reference transform's scale. The update runs in
 * LateUpdate, after targets have moved, and the label's Text is shown only while the target is
 * active in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a name label following its target object.
/// </summary>
public class UIAttachName : MonoBehaviour
{
    public Transform target;
    public Transform parent;

    private Text text;
    /// <summary>
    /// Starts at a far-off value so the first update always positions the label; after that the
    /// conversion runs only when the target's world position has changed.
    /// </summary>
    private Vector3 lastCaclPos = new Vector3(-99999, -99999, -99999);

    private void OnEnable()
    {
        text = GetComponent<Text>();
        UpdateTransform();
    }

    private void LateUpdate()
    {
        UpdateTransform();
    }

    private void UpdateTransform()
    {
        if (null == this.text)
        {
            return;
        }
        if (null != target)
        {
            this.text.enabled = target.gameObject.activeInHierarchy;
        }
        if (this.text.enabled)
        {
            if (null != target)
            {
                Vector3 caclPos = target.position;
                if (lastCaclPos != caclPos)
                {
                    lastCaclPos = caclPos;
                    transform.localPosition = transform.parent.InverseTransformPoint(caclPos);
                }
            }
            if (null != parent)
                this.transform.localScale = parent.localScale;
        }
    }
}
