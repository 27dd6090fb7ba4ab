// Plain stand-in for the UI Extensions horizontal scroll snap, written from the scripts' calls.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	/// <summary>Its pages are its children. StartingScreen counts from 1, CurrentScreen from 0.</summary>
	public class HorizontalScrollSnap : MonoBehaviour
	{
		public int StartingScreen = 1;
		public UnityEvent onScreenChanged = new UnityEvent();
		int current = -1;

		int Pages { get { return transform.children.Count; } }

		void Update() { Settle(); }

		void Settle()
		{
			if (current < 0) current = (int)Mathf.Clamp(StartingScreen - 1, 0, Pages - 1);
		}

		public int CurrentScreen() { Settle(); return current; }
		public void NextScreen() { GoTo(CurrentScreen() + 1); }
		public void PreviousScreen() { GoTo(CurrentScreen() - 1); }

		void GoTo(int page)
		{
			if (page < 0 || page >= Pages) return;
			current = page;
			onScreenChanged.Invoke();
		}
	}
}
