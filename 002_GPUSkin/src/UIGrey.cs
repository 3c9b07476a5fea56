/*
 * Greys a UI subtree: SetIsGrey(true, material) draws every graphic below this object with the
 * given grey material, keeping each graphic's own material; SetIsGrey(false, ...) gives those back.
 * Graphics added while grey are covered by the next SetIsGrey(true, ...).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGrey : MonoBehaviour
{
    private readonly Dictionary<Graphic, Material> originals = new Dictionary<Graphic, Material>();
    private bool isGrey;

    public bool GetIsGrey()
    {
        return isGrey;
    }

    public void SetIsGrey(bool isGrey, Material greyMaterial)
    {
        this.isGrey = isGrey;
        if (isGrey)
        {
            foreach (var graphic in GetComponentsInChildren<Graphic>(true))
            {
                if (!originals.ContainsKey(graphic)) originals.Add(graphic, graphic.material);
                graphic.material = greyMaterial;
            }
        }
        else
        {
            foreach (var pair in originals)
            {
                if (pair.Key != null) pair.Key.material = pair.Value;
            }
            originals.Clear();
        }
    }
}
