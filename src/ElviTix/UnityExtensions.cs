/*
 * Extension methods that let callers write go.FindChildByName(...) and similar calls on a
 * GameObject or Transform itself. Each one passes its arguments unchanged to ComponentToolkit, or
 * to MainToolkit for SetLayerRecursively, and returns its result as is.
 */
using UnityEngine;

namespace ElviTix
{
	/// <summary>
	/// The toolkit's object and transform helpers, called on the object itself.
	/// </summary>
	public static class UnityExtensions
	{
		public static GameObject FindChildByName(this GameObject go, string name)
		{
			return ComponentToolkit.FindChildByName(go, name);
		}

		public static T FindChildByNameWithType<T>(this GameObject go, string name) where T : Component
		{
			return ComponentToolkit.FindChildByNameWithType<T>(go, name);
		}

		/// <summary>
		/// isImmediate defaults to false and is passed on as given.
		/// </summary>
		public static void DestoryChildren(this Transform transform, bool isImmediate = false)
		{
			ComponentToolkit.DestoryChildren(transform, isImmediate);
		}

		public static void ResetGameObj(this GameObject clone, Transform parent, string rename)
		{
			ComponentToolkit.ResetGameObj(clone, parent, rename);
		}

		public static void SetParticleScaleRecursively(this GameObject go, float factor)
		{
			ComponentToolkit.SetParticleScaleRecursively(go, factor);
		}

		public static void SetLayerRecursively(this GameObject obj, int newLayer)
		{
			MainToolkit.SetLayerRecursively(obj, newLayer);
		}
	}
}
