// Replaces Unity Standard Assets' cross-platform input manager: keeps each virtual axis' value.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		public static float GetAxis(string name)
		{
			return axes.TryGetValue(name, out float value) ? value : 0f;
		}
	}
}
