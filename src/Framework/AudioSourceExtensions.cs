/*
 * Plays an AudioClipInfo once on a source, at the volume stored with its clip.
 */
using UnityEngine;

namespace Framework
{
    public static class AudioSourceExtensions
    {
        public static void PlayOneShot(this AudioSource source, AudioClipInfo info)
        {
            source.PlayOneShot(info.Clip, info.Volume);
        }
    }
}
