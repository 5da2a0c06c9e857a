// Stand-in for EazyTools SoundManager: there is no audio device, so a sound is logged by its clip's name.
using UnityEngine;

namespace EazyTools.SoundManager
{
    public static class SoundManager
    {
        public static void PlaySound(AudioClip clip, float volume = 1)
        {
            System.Console.Error.WriteLine("sound: " + clip?.name);
        }
    }
}
