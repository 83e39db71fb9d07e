// Stand-in for UnityEngine.EventSystems' EventSystem. The first enabled one becomes `current`
// (a scene must hold one, as in Unity). Nothing raycasts here: the pointer is never over a UI
// object, and the selected object is only what SetSelectedGameObject was given.
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }

		static EventSystem()
		{
			Engine.Resetting += () => current = null;
		}

		protected virtual void OnEnable()
		{
			if (current == null)
			{
				current = this;
			}
		}

		protected virtual void OnDisable()
		{
			if (ReferenceEquals(current, this))
			{
				current = null;
			}
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}

		public bool IsPointerOverGameObject()
		{
			return false;
		}

		public bool IsPointerOverGameObject(int pointerId)
		{
			return false;
		}
	}
}
