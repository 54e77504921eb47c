// Stand-in for the cloud save behind sign-in (CloudStorage). There is no cloud here: a load that
// the host starts marks it loaded and calls each listener with false (nothing came from the cloud).
using System;
using System.Collections.Generic;

public static class CloudStorage
{
	static readonly List<Action<bool>> listeners = new List<Action<bool>>();
	public static bool isLoaded;

	public static void AddOnLoadListener(Action<bool> listener) { listeners.Add(listener); }
	public static void RemoveOnLoadListener(Action<bool> listener) { listeners.Remove(listener); }

	public static void Load()
	{
		isLoaded = true;
		// A listener may remove itself while it is called.
		foreach (var listener in listeners.ToArray()) listener(false);
	}
}
