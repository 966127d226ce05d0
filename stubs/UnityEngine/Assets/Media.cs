// Stands in for the Unity engine: renderers, materials, particles, audio and rigid bodies, which hold what is set on them and render, play or simulate nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public Texture mainTexture { get; set; }

        public Color GetColor(string name)
        {
            return _colors.TryGetValue(name, out var value) ? value : Color.clear;
        }

        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }

        public float GetFloat(string name)
        {
            return _floats.TryGetValue(name, out var value) ? value : 0f;
        }

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }
    }

    public sealed class ParticleSystem : Component
    {
        public struct EmissionModule
        {
            internal ParticleSystem System;

            public bool enabled
            {
                get { return System._emissionEnabled; }
                set { System._emissionEnabled = value; }
            }
        }

        private bool _emissionEnabled = true;

        public bool isPlaying { get; private set; }

        public EmissionModule emission
        {
            get { return new EmissionModule { System = this }; }
        }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop. In Unity it turns false once a clip that does not
            // loop finishes.
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float maxAngularVelocity { get; set; } = 7f;
        public Quaternion rotation { get; set; } = Quaternion.identity;

        /// <summary>
        /// Does nothing, so angularVelocity is unchanged. Unity applies the torque in the body's
        /// local frame.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public class Collider : Component
    {
        public Bounds bounds { get; set; }
    }

    public struct RaycastHit
    {
    }
}
