/*
 * A module asset that holds racing counters and stats at runtime and returns them as string
 * parameters through `GetAllParams`, as required by the analytics external-event interface. The
 * fields are marked `NonSerialized`, so they are not saved into the asset and must be set in code
 * before they are reported.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELLEREN
{
	[CreateAssetMenu( menuName = "TELLEREN/New Racing module", fileName = "wDxTdtP4437511fyL7607YHyxwSb" )]
	public class TELLEREN_RacingModule : TELLEREN_ModuleBasic, AnalyticsPack.IExtEvent
	{
		[NonSerialized] public int auto_name;
		[NonSerialized] public int location;
		[NonSerialized] public int race_type;
		[NonSerialized] public int tires_type;
		[NonSerialized] public int money;
		[NonSerialized] public int control_type;
		[NonSerialized] public int camera_position;
		[NonSerialized] public int current_lap;
		[NonSerialized] public int current_position;
		[NonSerialized] public float top_speed;
		[NonSerialized] public float acceleration;
		[NonSerialized] public float handing;
		[NonSerialized] public float breaking;
		[NonSerialized] public float reliability;
		[NonSerialized] public float nitro;
		[NonSerialized] public float slow_motion;
		[NonSerialized] public float pass_part_of_track;
		[NonSerialized] public float damage;

		Dictionary<string, string> _params;

		public Dictionary<string, string> GetAllParams()
		{
			// One dictionary is created once and reused, so every call overwrites the values held
			// by earlier results.
			if (_params == null) _params = new Dictionary<string, string>();

			// Each key matches its field name exactly, including the spellings "handing" and
			// "breaking".
			_params["auto_name"] = auto_name.ToString();
			_params["location"] = location.ToString();
			_params["race_type"] = race_type.ToString();
			_params["tires_type"] = tires_type.ToString();
			_params["money"] = money.ToString();
			_params["control_type"] = control_type.ToString();
			_params["camera_position"] = camera_position.ToString();
			_params["current_lap"] = current_lap.ToString();
			_params["current_position"] = current_position.ToString();
			// A float's `ToString()` uses the current culture, so the decimal separator can be a
			// comma on some devices.
			_params["top_speed"] = top_speed.ToString();
			_params["acceleration"] = acceleration.ToString();
			_params["handing"] = handing.ToString();
			_params["breaking"] = breaking.ToString();
			_params["reliability"] = reliability.ToString();
			_params["nitro"] = nitro.ToString();
			_params["slow_motion"] = slow_motion.ToString();
			_params["pass_part_of_track"] = pass_part_of_track.ToString();
			_params["damage"] = damage.ToString();

			return _params;
		}
	}
}
