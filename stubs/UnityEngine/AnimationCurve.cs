// Stand-ins for UnityEngine.AnimationCurve and Keyframe: keys with tangents, evaluated by Hermite interpolation.
using System;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        [SerializeField] internal float m_Time, m_Value, m_InTangent, m_OutTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time;
            m_Value = value;
            m_InTangent = inTangent;
            m_OutTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        /// <summary>The keys, sorted by time (a layout may set them as "m_Curve").</summary>
        [SerializeField] Keyframe[] m_Curve;

        public AnimationCurve() { m_Curve = new Keyframe[0]; }

        public AnimationCurve(params Keyframe[] keys) { m_Curve = (keys ?? new Keyframe[0]).OrderBy(k => k.m_Time).ToArray(); }

        /// <summary>The curve's value at a time; before the first key and after the last it holds their values;
        /// 0 for a curve without keys. An infinite tangent makes a step.</summary>
        public float Evaluate(float time)
        {
            if (m_Curve == null || m_Curve.Length == 0) return 0f;
            Keyframe first = m_Curve[0], last = m_Curve[m_Curve.Length - 1];
            if (time <= first.m_Time) return first.m_Value;
            if (time >= last.m_Time) return last.m_Value;
            int i = 0;
            while (i < m_Curve.Length - 2 && time >= m_Curve[i + 1].m_Time) i++;
            Keyframe k0 = m_Curve[i], k1 = m_Curve[i + 1];
            float dt = k1.m_Time - k0.m_Time;
            if (dt <= 0f || float.IsInfinity(k0.m_OutTangent) || float.IsInfinity(k1.m_InTangent)) return k0.m_Value;
            float s = (time - k0.m_Time) / dt;
            float s2 = s * s, s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.m_Value + h10 * dt * k0.m_OutTangent + h01 * k1.m_Value + h11 * dt * k1.m_InTangent;
        }
    }
}
