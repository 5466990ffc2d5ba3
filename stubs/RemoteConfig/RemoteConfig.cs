// Stand-in for the remote config service: its "server" is RemoteConfig.json beside the program
// (an object: key -> value). A fetch reads it and raises Changed when the values differ from the last fetch.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace BRIBEVEL.Modules
{
    public static class RemoteConfig
    {
        private const string ServerFile = "RemoteConfig.json";

        /// <summary>
        /// Each key's value as JSON text, from the last fetch.
        /// </summary>
        private static Dictionary<string, string> _values = new Dictionary<string, string>();
        private static readonly NameValueCollection _customParameters = new NameValueCollection();
        private static bool _started;

        public static event Action Changed;

        static RemoteConfig()
        {
            Engine.Booting += () =>
            {
                Changed = null;
                _values = new Dictionary<string, string>();
                _customParameters.Clear();
                _started = false;
            };
        }

        /// <summary>
        /// The value under the key read by JsonUtility; a string value is returned as the plain string.
        /// A missing key gives the service's empty value: null for a string, an object with no field set
        /// for a class.
        /// </summary>
        public static T Get<T>(string key)
        {
            string json;
            if (!_values.TryGetValue(key, out json))
                return typeof(T).IsClass && typeof(T) != typeof(string) ? JsonUtility.FromJson<T>("{}") : default(T);

            if (typeof(T) == typeof(string))
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    JsonElement value = document.RootElement;
                    return (T)(object)(value.ValueKind == JsonValueKind.String ? value.GetString() : json);
                }
            }

            return JsonUtility.FromJson<T>(json);
        }

        /// <summary>
        /// Keeps the parameters sent with the fetches (a parameter sent again replaces its value).
        /// The first call starts the service with a fetch.
        /// </summary>
        public static void AddCustomParameters(NameValueCollection customParameters)
        {
            foreach (string name in customParameters.AllKeys)
                _customParameters[name] = customParameters[name];

            Debug.Log("RemoteConfig: custom parameters {" + string.Join(", ",
                _customParameters.AllKeys.Select(name => name + "=" + _customParameters[name])) + "}");

            if (!_started)
            {
                _started = true;
                Fetch();
            }
        }

        public static void ForceUpdate()
        {
            Fetch();
        }

        private static void Fetch()
        {
            var values = new Dictionary<string, string>();
            string path = Path.Combine(AppContext.BaseDirectory, ServerFile);
            if (File.Exists(path))
            {
                using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    foreach (JsonProperty property in document.RootElement.EnumerateObject())
                        values[property.Name] = property.Value.GetRawText();
                }
            }

            bool changed = values.Count != _values.Count
                || values.Any(pair => !_values.TryGetValue(pair.Key, out string last) || last != pair.Value);
            _values = values;
            Debug.Log("RemoteConfig: fetched " + values.Count + " values" + (changed ? ", changed" : ""));

            if (changed && Changed != null)
                Changed();
        }
    }
}
