// Stand-in for Unity's AudioSource: playing prints a line naming the clip, so that a transcript shows the sounds.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        bool playing;
        float startTime;

        // Playing until the clip's length has passed (unless looping), while the source is active and enabled.
        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null || !isActiveAndEnabled) return false;
                return loop || (Time.time - startTime) * Math.Abs(pitch) < clip.length;
            }
        }

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            playing = true;
            startTime = Time.time;
            Console.WriteLine("[audio] " + clip.name);
        }

    }
}
