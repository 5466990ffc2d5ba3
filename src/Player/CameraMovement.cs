using UnityEngine;

namespace Player
{
    public class CameraMovement : MonoBehaviour
    {
        private const float FullRandomSpeedFactor = 4f;
        private const float RandomSpeedRecover = 1f;

        [SerializeField] private float _swayAmplitude;
        [SerializeField] private float _swaySpeed = 1f;

        private float _randomSpeedFactor = 1f;
        private float _phase;
        private Vector2 _target;

        public bool IsAiming { get; set; }
        public Vector2 Angle { get; private set; }
        public float SensivityMultiplier { get; set; } = 1f;
        public float StabilityMultiplier { get; set; } = 1f;

        /// <summary>
        /// The sway runs at its full random speed, then eases back to normal.
        /// </summary>
        public void FullRandomSpeed()
        {
            _randomSpeedFactor = FullRandomSpeedFactor;
        }

        private void Update()
        {
            _randomSpeedFactor = Mathf.Lerp(_randomSpeedFactor, 1f, RandomSpeedRecover * Time.deltaTime);

            // A random walk: the angle drifts toward a random point, and a new point is picked each
            // time the phase completes. The amplitude shrinks as stability grows.
            _phase += _swaySpeed * _randomSpeedFactor * Time.deltaTime;
            if (_phase >= 1f)
            {
                _phase -= 1f;
                _target = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
            }

            var amplitude = _swayAmplitude / StabilityMultiplier;
            Angle = new Vector2(Mathf.Lerp(Angle.x, _target.x * amplitude, _phase), Mathf.Lerp(Angle.y, _target.y * amplitude, _phase));
        }
    }
}
