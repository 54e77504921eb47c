using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventNames
{
	public static string NO_MONEY = "no_money";

	public static string CLOUD_LOAD_START = "cloud_load_start";
	public static string CLOUD_LOADED = "cloud_loaded";

	public static string BUY = "buy";
	public static string UPDATE_GUI = "update_gui";

	public static string REWARD_SHOWN = "reward_shown";
	public static string REWARD_CANCELED = "reward_canceled";
}

public class EventManager
{
	static public EventManager instance;

	private readonly Dictionary<string, UnityEvent> eventDictionary;

	private EventManager()
	{
		eventDictionary = new Dictionary <string, UnityEvent> ();
	}

	/// <summary>
	/// Created on first use.
	/// </summary>
	static public EventManager Instance
	{
		get
		{
			// Если ранее мы еще не создавали инстанс, создаем его, иначе возвращаем существующий

			return instance ?? (instance = new EventManager());
		}
	}

	/// <summary>
	/// Проверяет наличие события в словаре. Если нету - создает, иначе - подвешивает листенер на существующий
	/// </summary>
	static public void AddEventListener(string eventName, UnityAction listener)
	{
		UnityEvent thisEvent;

		// One UnityEvent per name, never removed even when empty. Adding a listener twice makes it
		// run twice.
		if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
		{
			// Если событие с таким именем существует, то просто "вешаем" функцию-обработчик события на него
			thisEvent.AddListener(listener);
		}
		else
		{
			// Если события с таким именем еще нету, то создаем его и добавляем в массив словаря
			thisEvent = new UnityEvent();
			thisEvent.AddListener(listener);
			Instance.eventDictionary.Add(eventName, thisEvent);
		}
	}

	/// <summary>
	/// Отписывается от события с именем, указанным в eventName
	/// </summary>
	static public void RemoveEventListener(string eventName, UnityAction listener)
	{
		UnityEvent thisEvent;
		if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
		{
			// Method-group delegates compare equal by target and method, so passing the same
			// method removes it; unknown names are ignored.
			thisEvent.RemoveListener(listener);
		}
	}

	/// <summary>
	/// Проверяет наличие события с именем, указанным в eventName в словаре
	/// и если такое событие присутствует в словаре, вызывает оповещение
	/// </summary>
	static public void TriggerEvent(string eventName)
	{
		UnityEvent thisEvent = null;
		// Names nobody subscribed to are ignored.
		if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
		{
			thisEvent.Invoke();
		}
	}
}
