/*
 * Default input source over Unity's Input class that reports a single controller. Subclasses can
 * override each virtual method to serve more controllers or to add per-frame work and vibration.
 */
using UnityEngine;

namespace EvtaRio.Library
{
	public class GeneralInput
	{
		public GeneralInput () {}

		public virtual void DoInitialization()
		{
			
		}

		public virtual void Update(float pDeltaTime)
		{
		}

		public virtual int GetControllerCount()
		{
			return 1;
		}

		public virtual float GetAxis(AxisType pAxis, int pIndex)
		{
			// Only index 0 reads real input. Any other index gets a neutral 0 or false.
			if(pIndex == 0)
			{
				return Input.GetAxis(AxisName.GetAxisName(pAxis));
			}

			return 0;
		}

		public virtual bool GetKey(KeyCode pJoystickButtonCode, int pIndex)
		{
			if(pIndex == 0)
			{
				return Input.GetKey(pJoystickButtonCode);
			}

			return false;
		}

		public virtual bool GetKeyUp(KeyCode pJoystickButtonCode, int pIndex)
		{
			if(pIndex == 0)
			{
				return Input.GetKeyUp(pJoystickButtonCode);
			}

			return false;
		}

		public virtual bool GetKeyDown(KeyCode pJoystickButtonCode, int pIndex)
		{
			if(pIndex == 0)
			{
				return Input.GetKeyDown(pJoystickButtonCode);
			}

			return false;
		}

		/// <summary>
		/// Vibration does nothing in this base class.
		/// </summary>
		public virtual void Vibrate(float pTime, int pIndex)
		{
		}
	}
}
