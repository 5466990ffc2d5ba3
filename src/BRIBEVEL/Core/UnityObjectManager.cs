using System;
using Object = UnityEngine.Object;

namespace BRIBEVEL.Core
{
	/// <summary>
	/// Unity object manager contains internal static fields which can be used to manage <see cref="IUnityObjectManager"/>. 
	/// Developers can fully customize the object management by assigning a new <see cref="IUnityObjectManager"/> value to the static fields.
	/// </summary>
	public static class UnityObjectManager
	{
		/// <summary>
		/// The default unity object manager implementation.
		/// </summary>
		public static readonly IUnityObjectManager Default = new DefaultUnityObjectManager();

		/// <summary>
		/// The default unity object manager.
		/// </summary>
		private struct DefaultUnityObjectManager : IUnityObjectManager
		{
			/// <summary>
			/// Clones the object original and returns the clone.
			/// </summary>
			/// <param name="original">An existing object that you want to make a copy of.</param>
			/// <returns>The instantiated clone.</returns>
			public Object Instantiate(Object original)
			{
				// Returns the clone as a plain Object, so callers cast it back to the type they
				// passed in.
				return Object.Instantiate(original); 
			}

			/// <summary>
			/// Clones the object original and returns the clone.
			/// </summary>
			/// <param name="original">An existing object that you want to make a copy of.</param>
			/// <param name="position">Position for the new object.</param>
			/// <param name="rotation">Orientation of the new object.</param>
			/// <returns>The instantiated clone.</returns>
			public Object Instantiate(Object original, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation)
			{
				// Same as the single-argument overload, but the clone is placed at the given
				// position and rotation instead of the original's.
				return Object.Instantiate(original, position, rotation);
			}

			/// <summary>
			/// Removes a gameobject, component or asset.
			/// </summary>
			/// <param name="obj">The object to destroy.</param>
			/// <param name="t">The optional amount of time to delay before destroying the object.</param>
			public void Destroy(Object obj, float t)
			{
				// Destruction is deferred: the object stays usable until the end of the current
				// frame, or until t seconds later when t is greater than zero.
				Object.Destroy(obj, t);
			}

			/// <summary>
			/// Destroys the object obj immediately. It is strongly recommended to use Destroy instead.
			/// </summary>
			/// <param name="obj">Object to be destroyed.</param>
			/// <param name="allowDestroyingAssets">Set to true to allow assets to be destoyed.</param>
			public void DestroyImmediate(Object obj, bool allowDestroyingAssets)
			{
				// Runs at once, so any later reference to obj in the same frame sees a destroyed
				// object; assets are only removed when allowDestroyingAssets is true.
				Object.DestroyImmediate(obj, allowDestroyingAssets); 
			}
		}
	}
}
