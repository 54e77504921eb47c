// Stand-in for the fighting engine's input (UFE3D): the controller records each button it reads.
using System.Collections.Generic;
using UnityEngine;

namespace UFE3D
{
	public class InputEvents { }

	public class InputReferences
	{
		public string inputButtonName;
	}

	public class AbstractInputController : MonoBehaviour
	{
		public readonly List<string> buttonsRead = new List<string>();
		public void ReadInput(InputReferences input) { buttonsRead.Add(input.inputButtonName); }
	}
}
