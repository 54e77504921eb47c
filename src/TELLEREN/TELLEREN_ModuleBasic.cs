/*
 * A base module asset that carries the list of events it makes available.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TELLEREN
{
	[CreateAssetMenu( menuName = "TELLEREN/New module", fileName = "pGsXNBW9197wnY509RB7438XTXuFEf" )]
	public class TELLEREN_ModuleBasic : ScriptableObject
	{
		public List<TELLEREN_Event> availableEvents;
	}
}
