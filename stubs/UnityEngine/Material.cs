// Stand-in for the Unity engine (UnityEngine.Material): named shader properties; a property
// exists once set. Nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public bool HasProperty(string name)
        {
            return _colors.ContainsKey(name) || _floats.ContainsKey(name);
        }

        public Color GetColor(string name)
        {
            return _colors.TryGetValue(name, out var color) ? color : default(Color);
        }

        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }

        public float GetFloat(string name)
        {
            return _floats.TryGetValue(name, out var value) ? value : 0f;
        }

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }
    }
}
