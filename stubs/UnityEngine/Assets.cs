// Stands in for the Unity engine: textures, materials, the camera and sound. Nothing is rendered or heard:
// the stand-in keeps their state, and the sound plays for its clip's length.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;

        public Texture(string name, int width, int height)
        {
            this.name = name;
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Camera : Behaviour
    {
        public Rect pixelRect;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        private bool playing;
        private float startTime;

        /// <summary>False once a clip that does not loop has played its length.</summary>
        public bool isPlaying
        {
            get { return playing && (loop || Time.realtimeSinceStartup - startTime < clip.length); }
        }

        public void Play()
        {
            playing = true;
            startTime = Time.realtimeSinceStartup;
            Console.WriteLine("AudioSource " + name + " plays " + clip.name);
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}
