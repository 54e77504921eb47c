// Stand-in for Unity's events (UnityEngine.Events).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase { }

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		/// <summary>Removes by delegate equality: the same method on the same target.</summary>
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void Invoke()
		{
			foreach (var call in listeners.ToArray()) call();
		}
	}
}
