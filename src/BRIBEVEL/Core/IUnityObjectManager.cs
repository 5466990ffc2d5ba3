using Object = UnityEngine.Object;

namespace BRIBEVEL.Core
{
	/// <summary>
	/// Creates and destroys Unity objects; see <see cref="UnityObjectManager"/>.
	/// </summary>
	public interface IUnityObjectManager
	{
		Object Instantiate(Object original);

		Object Instantiate(Object original, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation);

		void Destroy(Object obj, float t);

		void DestroyImmediate(Object obj, bool allowDestroyingAssets);
	}
}
