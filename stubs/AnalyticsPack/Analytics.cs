// Stand-in for the studio's analytics client (AnalyticsPack). There is no analytics server here:
// each event is built with its parameters, plus the connected module's when one is connected, and
// written to the log instead of sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AnalyticsPack
{
	public enum Menu { MainMenu, GameWindow, WinWindow, LoseWindow }

	public interface IExtEvent
	{
		Dictionary<string, string> GetAllParams();
	}

	public class Analytics
	{
		static Analytics instance;
		public static Analytics Instance { get { return instance ?? (instance = new Analytics()); } }

		public Menu CurrentMenu;
		public IExtEvent extEvent;
		public readonly Events events;

		Analytics() { events = new Events { main = new MainEvents(this) }; }

		public void SendEvent(string eventName, IDictionary<string, string> parameters)
		{
			var all = new Dictionary<string, string>(parameters);
			if (extEvent != null)
				foreach (var p in extEvent.GetAllParams()) all[p.Key] = p.Value;
			Debug.Log("Analytics: " + eventName + " {" + string.Join(", ", all.Select(p => p.Key + "=" + p.Value)) + "}");
		}
	}

	public class Events
	{
		public MainEvents main;
	}

	public class MainEvents
	{
		readonly Analytics analytics;
		internal MainEvents(Analytics analytics) { this.analytics = analytics; }

		void Send(string eventName, params object[] keysAndValues)
		{
			var p = new Dictionary<string, string>();
			for (int i = 0; i < keysAndValues.Length; i += 2) p[(string)keysAndValues[i]] = keysAndValues[i + 1].ToString();
			analytics.SendEvent(eventName, p);
		}

		public void StartLevel(int mode, int level) { Send("StartLevel", "mode", mode, "level", level); }
		public void WinLevel(int level) { Send("WinLevel", "level", level); }
		public void Loselevel(int level) { Send("LoseLevel", "level", level); }
		public void BuyItem(int type, int item) { Send("BuyItem", "type", type, "item", item); }
		public void BuyUpgrade(int item, int type, float progress) { Send("BuyUpgrade", "item", item, "type", type, "progress", progress); }
		public void BuyLocation(int location) { Send("BuyLocation", "location", location); }
		public void TapPlayGame(Menu menu) { Send("TapPlayGame", "menu", (int)menu); }
	}
}
