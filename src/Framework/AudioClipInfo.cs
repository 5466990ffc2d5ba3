/*
 * A serializable pair of clip and volume, with the volume defaulting to full (1).
 */
using System;
using UnityEngine;

namespace Framework
{
    [Serializable]
    public class AudioClipInfo
    {
        public AudioClip Clip;
        public float Volume = 1f;
    }
}
