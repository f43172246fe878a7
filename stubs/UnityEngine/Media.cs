// Stand-in for UnityEngine's rendering and sound components. Nothing is drawn or heard: they keep
// the values the game sets, and AudioSource prints what would be heard.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class LineRenderer : Component
    {
        public bool useWorldSpace;
        public float startWidth, endWidth;
        public Vector3[] Positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { Positions[index] = position; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
        public void Play() { }
        public void Stop() { }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // The length, channels, frequency and stream arguments are ignored and the clip holds
            // no samples, unlike Unity, which sizes the clip from them.
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("music: play " + (clip ? clip.name : string.Empty));
        }

        public void Stop()
        {
            if (isPlaying) Console.WriteLine("music: stop");
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("sound: " + oneShot.name); }
    }
}
