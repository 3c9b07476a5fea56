/*
 * Serializable id and value pairs for particle parameters. Each struct pairs an int id with one
 * value of a single kind: int, float, animation curve, integer vector, Vector4 or gradient.
 */
using System;
using UnityEngine;

namespace SrpEngine.Particle
{
    [Serializable]
    public struct ParticleIntValue
    {
        public int id;
        public int value;
    };

    [Serializable]
    public struct ParticleFloatValue
    {
        public int id;
        public float value;
    }


    [Serializable]
    public struct ParticleAnimCurveValue
    {
        public int id;
        /// <summary>
        /// AnimationCurve is a class, so copying this struct copies the reference and both copies
        /// share the same curve.
        /// </summary>
        public AnimationCurve value;
    };

    [Serializable]
    public struct ParticleVector3IntValue
    {
        public int id;
        public Vector3Int value;
    }

    [Serializable]
    public struct ParticleVector4Value
    {
        public int id;
        public Vector4 value;
    }

    [Serializable]
    public struct ParticleGradientValue
    {
        public int id;
        public Gradient value;
    }
}
