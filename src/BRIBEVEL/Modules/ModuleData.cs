using UnityEngine;

namespace BRIBEVEL.Modules
{
    public class ModuleData : ScriptableObject
    {
        /// <summary>
        /// Loads the data saved in Resources under the type's name.
        /// </summary>
        public static T Load<T>() where T : ModuleData
        {
            return Resources.Load<T>(typeof(T).Name);
        }
    }
}
