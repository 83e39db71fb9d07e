/*
 * Object tree helpers.
 */
using UnityEngine;

namespace EvtaRio.Library
{
	public class ObjectUtil
	{
		/// <summary>
		/// Searches the root's descendants depth first, in child order, and returns the first one
		/// with the given name, or null.
		/// </summary>
		public static GameObject FindGameObjectDepthChild(GameObject pRoot, string pName)
		{
			foreach (Transform child in pRoot.transform)
			{
				if (child.name == pName)
				{
					return child.gameObject;
				}
				GameObject found = FindGameObjectDepthChild(child.gameObject, pName);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
