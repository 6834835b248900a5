// Stand-in for the Unity engine's audio and animation (AudioClip, AudioSource, Animator): no
// device, so each keeps the state that it would play or show.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A named placeholder sound.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Keeps its clip, volume and the clip it is playing (null when stopped).
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public float volume = 1f;

        public AudioClip playing;

        public void Play()
        {
            playing = clip;
        }

        public void PlayOneShot(AudioClip shot)
        {
            playing = shot;
        }

        public void Stop()
        {
            playing = null;
        }
    }

    /// <summary>
    /// Keeps its state, its bools and the last trigger set.
    /// </summary>
    public class Animator : Behaviour
    {
        public string state = string.Empty;

        public string trigger = string.Empty;

        public readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void SetBool(string boolName, bool value)
        {
            bools[boolName] = value;
        }

        public void SetTrigger(string triggerName)
        {
            trigger = triggerName;
        }
    }
}
