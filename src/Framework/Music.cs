using System.Collections;
using BRIBEVEL;
using UnityEngine;

namespace Framework
{
    public class Music : Manager<Music>
    {
        [SerializeField] private AudioSource _source;

        /// <summary>
        /// Fades the music out over fadeSeconds and stops it; zero or less stops it at once.
        /// Does nothing when there is no Music.
        /// </summary>
        public static void Stop(float fadeSeconds)
        {
            var music = Instance;
            if (music == null)
                return;

            if (fadeSeconds <= 0f)
                music._source.Stop();
            else
                music.StartCoroutine(music.FadeOut(fadeSeconds));
        }

        private IEnumerator FadeOut(float fadeSeconds)
        {
            var volume = _source.volume;
            for (var t = 0f; t < fadeSeconds; t += Time.deltaTime)
            {
                _source.volume = Mathf.Lerp(volume, 0f, t / fadeSeconds);
                yield return null;
            }

            _source.Stop();
            _source.volume = volume;
        }
    }
}
