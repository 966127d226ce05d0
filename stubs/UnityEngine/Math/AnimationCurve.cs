// Stands in for the Unity engine: UnityEngine.AnimationCurve and Keyframe, a curve of Hermite segments through its keys.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (var i = 1; i < keys.Length; i++)
            {
                var k0 = keys[i - 1];
                var k1 = keys[i];
                if (time <= k1.time)
                {
                    var dt = k1.time - k0.time;
                    if (dt <= 0f)
                    {
                        return k1.value;
                    }
                    var t = (time - k0.time) / dt;
                    var t2 = t * t;
                    var t3 = t2 * t;
                    // Infinite tangents go straight into this sum and give infinite or NaN values.
                    // Unity treats an infinite tangent as a stepped segment that holds a constant
                    // value.
                    return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * dt * k0.outTangent
                        + (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * dt * k1.inTangent;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }
}
