// Stand-in for the Unity engine (UnityEngine.ParticleSystem): the settings of its modules, which
// write through to the system as in Unity. No particle is simulated.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private int _maxParticles = 1000;
        private Color _startColor = new Color(1f, 1f, 1f);
        private float _startSpeedMultiplier = 1f;
        private float _rateOverTimeMultiplier = 10f;
        private ParticleSystemSimulationSpace _forceSpace;
        private Vector3 _force;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public ForceOverLifetimeModule forceOverLifetime
        {
            get { return new ForceOverLifetimeModule(this); }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient { color = color };
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public int maxParticles
            {
                get { return _system._maxParticles; }
                set { _system._maxParticles = value; }
            }

            public MinMaxGradient startColor
            {
                get { return _system._startColor; }
                set { _system._startColor = value.color; }
            }

            public float startSpeedMultiplier
            {
                get { return _system._startSpeedMultiplier; }
                set { _system._startSpeedMultiplier = value; }
            }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system)
            {
                _system = system;
            }

            public float rateOverTimeMultiplier
            {
                get { return _system._rateOverTimeMultiplier; }
                set { _system._rateOverTimeMultiplier = value; }
            }
        }

        public struct ForceOverLifetimeModule
        {
            private readonly ParticleSystem _system;

            internal ForceOverLifetimeModule(ParticleSystem system)
            {
                _system = system;
            }

            public ParticleSystemSimulationSpace space
            {
                get { return _system._forceSpace; }
                set { _system._forceSpace = value; }
            }

            public float xMultiplier
            {
                get { return _system._force.x; }
                set { _system._force.x = value; }
            }

            public float yMultiplier
            {
                get { return _system._force.y; }
                set { _system._force.y = value; }
            }

            public float zMultiplier
            {
                get { return _system._force.z; }
                set { _system._force.z = value; }
            }
        }
    }
}
