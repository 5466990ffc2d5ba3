/*
 * Keeps a device-side list of A/B tests in step with remote config. On startup it sends the stored
 * tests as custom parameters. On each remote change it merges the remote tests into the stored
 * list by name, logs an attribution event per trackable test, sends the merged list back as
 * parameters and saves it. Config source, storage and analytics sit behind three interfaces whose
 * defaults Initialize can replace. After DisableNewTests, newly seen tests are kept but burned,
 * and a remote refresh is forced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using UnityEngine;

namespace BRIBEVEL.Modules
{
    public static class ABTest {
        [Serializable]
        public class Config
        {
            public Test[] tests;
        }

        [Serializable]
        public class Test
        {
            public string name;
            public string group;
            public int version;
            public string state;

            public bool IsTrackable
            {
                // A null or any other state counts as trackable; only "noanalytics" and "finished"
                // opt out.
                get { return !"noanalytics".Equals(state) && !"finished".Equals(state); }
            }

            public bool IsFinished
            {
                get { return "finished".Equals(state); }
            }

            public string FormatedGroup
            {
                // Analytics always gets a non-empty group, "(undef)" when none is set.
                get { return (!String.IsNullOrEmpty(group)) ? group : "(undef)"; }
            }

            public void Burn()
            {
                // Negates a positive version, so 3 becomes -3, and the abt parameter and
                // attribution event then carry -3. Zero and negative versions stay as they are, so
                // burning twice changes nothing.
                if (version > 0) {
                    version *= -1;
                }
            }
        }

        private static IConfig config;
        private static ITestSerializer testSerializer;
        private static IAnalyticsLogger logger;
        /// <summary>
        /// Nothing here sets this back to true, so once DisableNewTests runs, each later new test
        /// is burned.
        /// </summary>
        private static bool updateAllowed = true;

        public static void DisableNewTests()
        {
            updateAllowed = false;
        }

        #region initialization
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        private static void InitializeOnLoadMethod()
        {
            Initialize();
        }

        /// <summary>
        /// Runs automatically after the first scene loads; each custom argument given replaces its
        /// part, and a part not given keeps the one already set (or the default).
        /// </summary>
        public static void Initialize(IConfig configCustom=null, ITestSerializer testSerializerCustom=null, IAnalyticsLogger loggerCustom=null)
        {
			// Unsubscribing from the old source keeps a replaced config from still calling
			// ConfigUpdated.
			if (config != null)
				config.Update -= ConfigUpdated;

			config = configCustom ?? config;
			testSerializer = testSerializerCustom ?? testSerializer;
			logger = loggerCustom ?? logger;

            // Defaults fill any part still unset, so a call with no arguments uses PlayerPrefs
            // storage, RemoteConfig and the built-in logger.
            if (config == null) config = new DefaultConfig();
            if (testSerializer == null) testSerializer = new DefaultSerializer();
            if (logger == null) logger = new DefaultLogger();

            // Any earlier subscription was removed above, so the handler is subscribed once.
            config.Update += ConfigUpdated;

            // Stored tests are sent as parameters before any remote update arrives.
            UpdateRemoteConfig(testSerializer.Load());
        }
        #endregion

        #region update
        private static void UpdateAnalytics(IEnumerable<Test> tests)
        {
            foreach (var test in tests)
            {
                if (!test.IsTrackable)
                    continue;

                const string analyticsId = "ABTestAttribution";
                var parameters = new Dictionary<string, object>
                {
                    {"name", test.name},
                    {"version", test.version},
                    {"group", test.FormatedGroup}
                };

                // Whether a repeat reaches analytics is up to the logger; the default one sends
                // each distinct set of values once per device.
                logger.LogEvent(analyticsId, parameters);
            }
        }

        private static void UpdateRemoteConfig(IEnumerable<Test> tests, bool forceUpdate=false)
        {
            var cachedTests = new List<Test>();
            // A null list is treated as empty and adds no parameters.
            if (tests != null) cachedTests.AddRange(tests);

            var nameValues = new NameValueCollection();
            foreach (var cachedTest in cachedTests)
            {
                // Finished tests are left out of the parameters but stay in the list that was
                // passed in.
                if (cachedTest.IsFinished)
                    continue;

                // Each test becomes a pair such as key abt[color] with value 2, or -2 once burned.
                nameValues.Add(string.Format("abt[{0}]", cachedTest.name), cachedTest.version.ToString());
            }

            // forceUpdate is true only when ConfigUpdated burned a test.
            config.AddCustomParameters(nameValues, forceUpdate);
        }
        #endregion

        #region events
        private static void ConfigUpdated()
        {
            var firebaseConfig = config.Get();
            var firebaseTests = firebaseConfig.tests;

            // When the remote config carries no test list, nothing is merged, logged or saved.
            if (firebaseTests != null) {
                //Since is the first time the player initializes the game, we do not have and assigned A/B test version state,
                //it can't be the same or higher on the different user.
                //Different sample size, different behaviour
                var cachedTests = new List<Test>(testSerializer.Load());

                bool burn = false;
                foreach (Test firebaseTest in firebaseTests) {
                    // Matching is by name only; a name repeated in the remote list updates the
                    // entry added for its first occurrence.
                    Test cachedTest = cachedTests.Find(t => t.name.Equals(firebaseTest.name));
                    
                    // A test not stored before is added as the remote object itself, burned first
                    // if new tests are disabled.
                    if (cachedTest == null) {
                        if (!updateAllowed) {
                            firebaseTest.Burn();
                            burn = true;
                        }
                        cachedTests.Add(firebaseTest);
                    }
                    else {
                        // A known test takes the remote version, group and state. Stored tests
                        // missing from the remote list are kept, still logged and still sent.
                        cachedTest.version = firebaseTest.version;
                        cachedTest.group = firebaseTest.group;
                        cachedTest.state = firebaseTest.state;
                    }
                }

                UpdateAnalytics(cachedTests);
                UpdateRemoteConfig(cachedTests, burn);
                testSerializer.Save(cachedTests);
            }
        }
        #endregion

        #region local storage
        public interface ITestSerializer
        {
            void Save(IEnumerable<Test> tests);
            Test[] Load();
            void Clear();
        }

        private class DefaultSerializer : ITestSerializer
        {
            private const string flagKnowTests = "ABTest.KnowTests";
			
			public void Save(IEnumerable<Test> tests)
            {
                // The tests are wrapped in a Config because JsonUtility cannot serialize a
                // top-level array.
                string persitable = JsonUtility.ToJson(new Config { tests = tests.ToArray() });
                PlayerPrefs.SetString(flagKnowTests, persitable);
                PlayerPrefs.Save();
            }

            /// <summary>
            /// Never returns null, which ConfigUpdated relies on when copying the result into a
            /// list. A missing key or a JSON without tests yields an empty array. Text that fails
            /// to parse is also deleted, so it is not parsed again.
            /// </summary>
            public Test[] Load()
            {
                string tests = PlayerPrefs.GetString(flagKnowTests, string.Empty);

                if (!string.IsNullOrEmpty(tests))
                {
                    try
                    {
                        var stored = JsonUtility.FromJson<Config>(tests);
                        if (stored != null && stored.tests != null)
                        {
                            return stored.tests;
                        }
                    }
                    catch (Exception)
                    {
                        Clear();
                    }
                }

                return new Test[0];
            }

            public void Clear()
            {
                PlayerPrefs.DeleteKey(flagKnowTests);
            }
        }
        #endregion

        #region firebase
        public interface IConfig
        {
            Config Get();
            event Action Update;
            void AddCustomParameters(NameValueCollection customParameters, bool update);
        }

        private class DefaultConfig : IConfig
        {
            private const string remoteConfigRoot = "TFGABTests";

            public event Action Update
            {
                add
                {
                    // The handler is added to RemoteConfig.Changed directly, so removing it needs
                    // the same delegate.
                    RemoteConfig.Changed += value;
                }
                remove
                {
                    RemoteConfig.Changed -= value;
                }
            }

            public Config Get()
            {
                return RemoteConfig.Get<Config>(remoteConfigRoot);
            }

            public void AddCustomParameters(NameValueCollection customParameters, bool update)
            {
                RemoteConfig.AddCustomParameters(customParameters);

                if (update) {
                    RemoteConfig.ForceUpdate();
                }
            }
        }
        #endregion

        #region analytics
        public interface IAnalyticsLogger
        {
            void LogEvent(string eventId, Dictionary<string, object> parameters);
        }

        private class DefaultLogger : IAnalyticsLogger
        {
            public void LogEvent(string eventId, Dictionary<string, object> parameters)
            {
                // The key joins the event id with every parameter value. The same test is
                // therefore logged again only when its name, version or group changes, for example
                // after a burn turns version 3 into -3.
                string flag = "ABTestLogEvent" + eventId;
                if (parameters != null)
                {
                    foreach (var value in parameters.Values)
                    {
                        flag += value;
                    }
                }

                // A key already set means this exact event was sent before on this device, so
                // nothing is logged.
                if (PlayerPrefs.HasKey(flag))
                    return;

                PlayerPrefs.SetInt(flag, 1);
                Analytics.LogEvent(eventId, parameters);
            }
        }
        #endregion
    }
}
