// Stand-in for UnityEngine's LayerMask: layer names to numbers by a fixed table (Unity's builtin
// layers and the ones the game names).
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		private static readonly string[] names = new string[32];

		static LayerMask()
		{
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			names[8] = "MonsterLayer";
			names[9] = "TouchLayer";
			names[10] = "Weapon";
			names[11] = "DragWeapon";
			names[12] = "RenderToTexture";
		}

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }

		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int layer = NameToLayer(n);
				if (layer >= 0) mask |= 1 << layer;
			}
			return mask;
		}
	}
}
