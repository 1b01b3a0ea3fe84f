// Stand-in for the engine: sound, particles, renderers, animation and materials. Sounds and animations
// print a line naming their object, in place of the sound device and the renderer.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// This stays true until Stop is called, unlike Unity, where it turns false once a
        /// non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + gameObject.name + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("sound: " + gameObject.name + " stops");
        }
    }

    public class ParticleSystem : Component
    {
        private bool emitting = true;

        public EmissionModule emission
        {
            get { return new EmissionModule { system = this }; }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled
            {
                get { return system.emitting; }
                set { system.emitting = value; }
            }
        }
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
            Console.WriteLine("animation: " + gameObject.name + " " + name + " = " + value);
        }
    }

    public class Animation : Behaviour
    {
        public void Stop()
        {
            Console.WriteLine("animation: " + gameObject.name + " stops");
        }
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }
}
