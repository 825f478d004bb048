// Stand-in for Unity's UI components (UnityEngine.UI) and events (UnityEngine.Events): they hold
// what the game sets; the host clicks buttons by invoking onClick.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction action) => listeners.Add(action);
		public void RemoveListener(UnityAction action) => listeners.RemoveAll(action.Equals);

		public void Invoke()
		{
			foreach (UnityAction action in listeners.ToList()) action();
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public bool raycastTarget = true;
	}

	public class Button : MonoBehaviour
	{
		[System.NonSerialized]
		public UnityEvent onClick = new UnityEvent();
		public bool interactable = true;
	}

	public class Dropdown : MonoBehaviour
	{
		public int value;
	}
}
