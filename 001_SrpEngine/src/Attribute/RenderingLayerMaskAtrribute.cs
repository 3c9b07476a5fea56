/*
 * Declares a data-less Unity PropertyAttribute used purely as a tag on serialized fields.
 */
using System;
using UnityEngine;


namespace SrpEngine.Attribute
{
    public class RenderingLayerMaskAtrribute : PropertyAttribute
    {
    }
}
