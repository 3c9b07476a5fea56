/*
 * Marker attribute derived from Unity's PropertyAttribute, with no data or behaviour.
 */
using UnityEngine;
 
namespace SrpEngine {
    public class EnumMultiAttribute : PropertyAttribute {

    }

}
