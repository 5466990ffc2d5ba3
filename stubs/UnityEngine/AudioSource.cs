// Stand-in for the Unity engine (UnityEngine.AudioSource): what it would play is logged; no sound
// is output.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            Engine.Write("[Audio] " + name + " plays " + (clip ? clip.name : "nothing"));
        }

        public void Stop()
        {
            isPlaying = false;
            Engine.Write("[Audio] " + name + " stops");
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Engine.Write("[Audio] " + name + " plays once " + (clip ? clip.name : "nothing") + " at " + volumeScale);
        }
    }
}
