// Stand-in for the Unity engine: audio, particles and renderers. Nothing is heard or drawn: the
// speaker prints a line on each Play and Stop.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length = 1f)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Playing until the clip's length has passed, unless it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        [NonSerialized] bool playing;
        [NonSerialized] double endsAt;

        public bool isPlaying { get { return playing && (loop || Engine.Clock < endsAt); } }

        public void Play()
        {
            playing = true;
            endsAt = Engine.Clock + (clip == null ? 0f : clip.length);
            Speak("play");
        }

        public void Stop()
        {
            playing = false;
            Speak("stop");
        }

        void Speak(string what)
        {
            Console.WriteLine("speaker: {0} {1}{2}{3}", what, clip == null ? "nothing" : clip.name, loop ? " looping" : "", mute ? " (muted)" : "");
        }
    }

    /// <summary>Alive for its duration after it becomes active.</summary>
    [RequireComponent(typeof(Renderer))]
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        [NonSerialized] double startedAt;

        internal override void Activated() { startedAt = Engine.Clock; }

        public bool IsAlive(bool withChildren) { return gameObject.activeInHierarchy && Engine.Clock - startedAt < duration; }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }
}
