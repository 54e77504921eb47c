// The start: does the host's part that Unity would do. It builds the scene named on the command
// line (default: scene 0, the fighter menu), runs frames, and reads commands, one a line:
//   Type.Method [args]   call a public method on the live component of that type (or a static one)
//   Type.field           print that public field of the live component
//   press NAME           click the active button of that name
//   frames N             run N frames
//   key Z                press a key for the next frame
//   mouse X Y            move the pointer there for the frames that follow
//   ko 1 | ko 2          knock that player out: life 0 and the result screen opens
//   show                 print the active panels and the labels' texts
//   quit                 leave (end of input does the same)
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")))
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", "playerprefs.json");
		Scenes.Register();
		if (args.Length > 0) SceneManager.LoadScene(args[0]); else SceneManager.LoadScene(0);
		Player.Frame();
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try { Run(words); }
			catch (Exception e) { Console.WriteLine("! " + (e is TargetInvocationException ? e.InnerException : e).Message); }
			Player.Frame();
		}
		Player.Quit();
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
		case "frames":
			Player.Frames(int.Parse(w[1]));
			return;
		case "key":
			Input.Press(Enum.Parse<KeyCode>(w[1]));
			return;
		case "mouse":
			Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]));
			return;
		case "ko":
			(w[1] == "1" ? UFE.GetPlayer1() : UFE.GetPlayer2()).currentLifePoints = 0;
			Scenes.resultScreen.SetActive(true);
			return;
		case "press":
			var button = GameObject.Find(w[1]).GetComponent<Button>();
			if (button.interactable) button.onClick.Invoke();
			else Console.WriteLine(w[1] + " is not interactable");
			return;
		case "show":
			Console.WriteLine("[scene " + SceneManager.GetActiveScene().name + "]");
			foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root.transform, "");
			return;
		}
		int dot = w[0].LastIndexOf('.');
		string typeName = w[0].Substring(0, dot), methodName = w[0].Substring(dot + 1);
		var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
			.Where(t => t.FullName.Replace('+', '.') == typeName || t.Name == typeName)
			.OrderBy(t => t.FullName.Replace('+', '.') == typeName ? 0 : 1).ToList();
		Type type = types.FirstOrDefault(t => typeof(Component).IsAssignableFrom(t) && UnityEngine.Object.FindObjectOfType(t) != null) ?? types.First();
		var method = type.GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == w.Length - 1);
		if (method == null)
		{
			Console.WriteLine(type.GetField(methodName).GetValue(UnityEngine.Object.FindObjectOfType(type)));
			return;
		}
		object target = method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type);
		if (!method.IsStatic && target == null) throw new Exception("no live " + typeName);
		object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(w[i + 1], p.ParameterType)).ToArray();
		object result = method.Invoke(target, values);
		if (method.ReturnType != typeof(void)) Console.WriteLine(result);
	}

	static void Show(Transform t, string indent)
	{
		if (!t.gameObject.activeSelf) return;
		var text = t.GetComponent<Text>();
		string name = t.name;
		bool panel = name.StartsWith("Panel") || name.StartsWith("popup") || name.StartsWith("canvas");
		if (text != null) Console.WriteLine(indent + name + ": " + text.text);
		else if (panel) Console.WriteLine(indent + "[" + name + "]");
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), panel ? indent + "  " : indent);
	}
}
