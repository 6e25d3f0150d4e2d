// Stand-in for the iTween plug-in. Each tween is a component on its object, run by the engine
// loop: MoveTo, RotateTo, RotateBy, ScaleTo, PunchScale and ShakePosition. Every ease type shapes
// the path linearly. Unset axes keep their value, time defaults to 1 s, speed gives the time from
// the distance, and the end value is exact. A new tween of a kind replaces the object's older one
// of that kind. On completion (never for loop or pingPong) oncomplete is sent to
// oncompletetarget (default: the tween's own object) with oncompleteparams.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeInOutBack, easeOutBounce, easeInOutBounce }
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	LoopType loop;
	bool local, running, paused;
	double delay, elapsed, duration;
	Vector3 from, to;

	/// <summary>Keys are case-insensitive, so they are kept in lower case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "rotateby", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punchscale", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }

	public static void Stop(GameObject target)
	{
		foreach (var t in Tweens(target))
			t.Discard();
	}

	public static void Pause(GameObject target)
	{
		foreach (var t in Tweens(target))
			t.paused = true;
	}

	public static void Resume(GameObject target)
	{
		foreach (var t in Tweens(target))
			t.paused = false;
	}

	static iTween[] Tweens(GameObject target)
	{
		return Array.ConvertAll(target.components.FindAll(c => c is iTween).ToArray(), c => (iTween)c);
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (var old in Tweens(target))
			if (old.kind == kind)
				old.Discard();
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.delay = Number("delay", args, 0);
		t.loop = args["looptype"] is LoopType ? (LoopType)args["looptype"] : LoopType.none;
		t.local = args["islocal"] is bool && (bool)args["islocal"];
	}

	static float Number(string key, Hashtable args, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Discard()
	{
		destroyed = true;
		gameObject.components.Remove(this);
	}

	Vector3 Axes(Vector3 start)
	{
		return new Vector3(Number("x", args, start.x), Number("y", args, start.y), Number("z", args, start.z));
	}

	void Begin()
	{
		running = true;
		var t = transform;
		switch (kind)
		{
			case "move":
				from = local ? t.localPosition : t.position;
				to = args["position"] is Vector3 ? (Vector3)args["position"] : Axes(from);
				break;
			case "rotate":
				from = t.localEulerAngles;
				to = Axes(from);
				break;
			case "rotateby":
				from = t.localEulerAngles;
				to = from + Axes(Vector3.zero) * 360f;
				break;
			case "scale":
				from = t.localScale;
				to = args["scale"] is Vector3 ? (Vector3)args["scale"] : Axes(from);
				break;
			case "punchscale":
				from = t.localScale;
				to = Axes(Vector3.zero);
				break;
			default:
				from = t.position;
				to = Axes(Vector3.zero);
				break;
		}
		var d = to - from;
		float distance = kind == "rotate" || kind == "rotateby" ? Math.Max(Math.Abs(d.x), Math.Max(Math.Abs(d.y), Math.Abs(d.z))) : (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		duration = args.ContainsKey("speed") ? distance / Number("speed", args, 1) : Number("time", args, 1);
	}

	/// <summary>
	/// Every tween moves by plain linear interpolation here, whatever easetype is given. iTween
	/// instead shapes progress with the chosen ease, and uses easeOutExpo when none is given.
	/// </summary>
	void Apply(float p)
	{
		var t = transform;
		switch (kind)
		{
			case "move":
				if (local)
					t.localPosition = Vector3.Lerp(from, to, p);
				else
					t.position = Vector3.Lerp(from, to, p);
				break;
			case "rotate":
			case "rotateby":
				t.localEulerAngles = Vector3.Lerp(from, to, p);
				break;
			case "scale":
				t.localScale = Vector3.Lerp(from, to, p);
				break;
			case "punchscale":
				t.localScale = from + to * (float)(Math.Sin(p * Math.PI * 3) * (1 - p));
				break;
			// The shake offset follows fixed sine and cosine waves, so every run repeats exactly.
			// iTween instead draws random offsets each frame.
			default:
				float fade = 1 - p;
				t.position = from + new Vector3(to.x * (float)Math.Sin(p * 50), to.y * (float)Math.Cos(p * 37), to.z * (float)Math.Sin(p * 23)) * fade;
				break;
		}
	}

	void Update()
	{
		if (paused)
			return;
		if (delay > 1e-9)
		{
			delay -= Engine.FrameTime;
			return;
		}
		if (!running)
			Begin();
		elapsed += Engine.FrameTime;
		if (elapsed < duration - 1e-9)
		{
			Apply((float)(elapsed / duration));
			return;
		}
		Apply(1);
		elapsed = 0;
		if (loop == LoopType.pingPong)
		{
			var turn = from;
			from = to;
			to = turn;
		}
		else if (loop == LoopType.none)
			Complete();
	}

	void Complete()
	{
		Discard();
		string message = args["oncomplete"] as string;
		if (string.IsNullOrEmpty(message))
			return;
		var target = args["oncompletetarget"] as GameObject ?? gameObject;
		Engine.Send(target, message, args["oncompleteparams"], args.ContainsKey("oncompleteparams"), false);
	}
}
