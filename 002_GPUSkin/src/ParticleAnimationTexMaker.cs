/*
 * An empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using SrpEngine;

public class ParticleAnimationTexMaker : MonoBehaviour {

}
