/*
 * Base of every screen that UIManager creates, shows and hides. Awake and OnDestroy are virtual so
 * screens can extend them and call the base.
 */
using UnityEngine;

namespace EvtaRio.Library
{
	public class BaseUI : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected virtual void OnDestroy()
		{
		}
	}
}
