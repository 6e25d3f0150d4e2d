using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's input: wait SECONDS, send OBJECT METHOD [ARG], drag OBJECT X Y, click X Y,
/// key KEYCODE, show OBJECT.
/// </summary>
public static class Commands
{
	public static void Run(string line)
	{
		var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		switch (w[0])
		{
			case "wait":
				Engine.Wait(double.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "send":
				Engine.Send(Named(w[1]), w[2], w.Length > 3 ? Argument(w[3]) : null);
				break;
			case "drag":
				Engine.Drag(Named(w[1]), new Vector2(Number(w[2]), Number(w[3])));
				break;
			case "click":
				Engine.Click(new Vector2(Number(w[1]), Number(w[2])));
				break;
			case "key":
				Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				break;
			case "show":
				Show(Named(line.Substring(line.IndexOf("show") + 5).Trim()), "");
				break;
			default:
				Engine.Print("unknown command: " + line);
				break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>An integer, else the object of that name (the pressed button).</summary>
	static object Argument(string s)
	{
		int n;
		return int.TryParse(s, out n) ? (object)n : Named(s);
	}

	/// <summary>The live object of that name, active or hidden; any other name goes through GameObject.Find.</summary>
	public static GameObject Named(string name)
	{
		return GameObject.Find(name) ?? Engine.objects.Find(o => o.name == name);
	}

	static void Show(GameObject go, string indent)
	{
		var r = (Renderer)go.Has(typeof(Renderer));
		var sprite = (tk2dSprite)go.Has(typeof(tk2dSprite));
		var text = (tk2dTextMesh)go.Has(typeof(tk2dTextMesh));
		Engine.Print(indent + go.name + (go.activeSelf ? "" : " (inactive)") + " tag=" + go.tag + " at " + go.transform.position
			+ (r == null ? "" : " renderer " + (r.enabled ? "on" : "off") + " order " + r.sortingOrder)
			+ (sprite == null ? "" : " sprite " + sprite.spriteName)
			+ (text == null ? "" : " text \"" + text.text + "\""));
		foreach (var child in go.transform.children)
			Show(child.gameObject, indent + "  ");
	}
}
