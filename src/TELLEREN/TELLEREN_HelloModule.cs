/*
 * A module asset that exposes its runtime counters as string parameters through `GetAllParams`, as
 * required by the analytics external-event interface. The counter fields are marked
 * `NonSerialized`, so they are not saved with the asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELLEREN
{
	[CreateAssetMenu( menuName = "TELLEREN/New Hello module", fileName = "HMcW7376Dt508jiWdY5489" )]
	public class TELLEREN_HelloModule : TELLEREN_ModuleBasic, AnalyticsPack.IExtEvent
	{
		
		[NonSerialized] public int money;
		[NonSerialized] public int double_speed;
		[NonSerialized] public int ignore_neighbor;
		[NonSerialized] public int invisibility;
		[NonSerialized] public int silent_steps;

		Dictionary<string, string> _params;

		public Dictionary<string, string> GetAllParams()
		{
			// One dictionary is created once and reused, so each call overwrites the values in a
			// result returned earlier.
			if (_params == null) _params = new Dictionary<string, string>();

			_params["money"] = money.ToString();
			_params["double_speed"] = double_speed.ToString();
			_params["ignore_neighbor"] = ignore_neighbor.ToString();
			_params["invisibility"] = invisibility.ToString();
			_params["silent_steps"] = silent_steps.ToString();

			return _params;
		}
	}
}
