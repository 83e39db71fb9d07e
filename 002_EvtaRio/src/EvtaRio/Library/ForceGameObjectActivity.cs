/*
 * Holds its object at the activity last given to SetActive: while it should be inactive, an
 * activation from elsewhere is undone at once.
 */
using UnityEngine;

namespace EvtaRio.Library
{
	public class ForceGameObjectActivity : MonoBehaviour
	{
		private bool isActive = true;

		public void SetActive(bool pIsActive)
		{
			isActive = pIsActive;
			gameObject.SetActive(pIsActive);
		}

		private void OnEnable()
		{
			if (!isActive)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
