// Stand-in for the iTween plug-in: a small tweening component. Each call adds an iTween component to the
// target GameObject; its Update moves, scales or turns the target a little each frame (Time.deltaTime) and,
// when done, sends "oncomplete" to the target. A new tween of the same kind replaces a running one.
// Keys are read without regard to case (the game writes both "easetype" and "easeType").
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	float time;
	float delay;
	string easeType;
	string onComplete;
	float elapsed;
	bool started;
	bool finished;
	Vector3 from;     // start value, or for offset tweens the offset applied so far
	Vector3 to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "moveto"); }

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Hashtable a = Clean(args);
		Vector3 original = target.transform.position;
		target.transform.position = Resolve(a, "position", original);
		a["position"] = original;
		Launch(target, a, "moveto");
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scaleto"); }

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Hash("scale", scale, "time", time), "scaleto"); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotateto"); }

	public static void RotateFrom(GameObject target, Hashtable args)
	{
		Hashtable a = Clean(args);
		Vector3 original = target.transform.eulerAngles;
		target.transform.eulerAngles = Resolve(a, "rotation", original);
		a["rotation"] = original;
		Launch(target, a, "rotateto");
	}

	// x/y/z are turns: 1 is a full turn.
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby"); }

	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, "punchrotation"); }

	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, "punchposition"); }

	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "shakerotation"); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents(typeof(iTween)))
			tween.Dispose();
	}

	static void Launch(GameObject target, Hashtable args, string kind)
	{
		Hashtable a = Clean(args);
		foreach (iTween other in target.GetComponents(typeof(iTween)))
			if (other.kind == kind) other.Dispose();
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.kind = kind;
		tween.args = a;
		tween.time = Float(a, "time", 1f);
		tween.delay = Float(a, "delay", 0f);
		tween.easeType = a["easetype"] == null ? "easeoutexpo" : a["easetype"].ToString().ToLowerInvariant();
		tween.onComplete = a["oncomplete"] as string;
	}

	public void Update()
	{
		if (finished) return;
		if (!started)
		{
			delay -= Time.deltaTime;
			if (delay > 0f) return;
			Begin();
			started = true;
		}
		elapsed += Time.deltaTime;
		float t = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
		Apply(t);
		if (t >= 1f)
		{
			GameObject target = gameObject;
			Dispose();
			if (onComplete != null)
				target.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Dispose()
	{
		finished = true;
		Destroy(this);
	}

	void Begin()
	{
		switch (kind)
		{
			case "moveto": from = transform.position; to = Resolve(args, "position", from); break;
			case "scaleto": from = transform.localScale; to = Resolve(args, "scale", from); break;
			case "rotateto":
				from = transform.eulerAngles;
				Vector3 target = Resolve(args, "rotation", from);
				to = new Vector3(from.x + DeltaAngle(from.x, target.x), from.y + DeltaAngle(from.y, target.y), from.z + DeltaAngle(from.z, target.z));
				break;
			case "rotateby": to = Amount(args) * 360f; break;
			default: to = Amount(args); break;
		}
	}

	void Apply(float t)
	{
		float e = Ease(easeType, t);
		switch (kind)
		{
			case "moveto": transform.position = from + (to - from) * e; return;
			case "scaleto": transform.localScale = from + (to - from) * e; return;
			case "rotateto": transform.eulerAngles = from + (to - from) * e; return;
		}
		// The others turn or push by an offset on top of whatever else moves the object: apply its change only.
		Vector3 offset;
		if (kind == "rotateby") offset = to * e;
		else if (kind == "shakerotation") offset = t >= 1f ? Vector3.zero : new Vector3(to.x * Shake(), to.y * Shake(), to.z * Shake()) * (1f - t);
		else offset = to * Punch(t);
		Vector3 change = offset - from;
		from = offset;
		if (kind == "punchposition") transform.localPosition = transform.localPosition + transform.localRotation * change;
		else transform.localRotation = transform.localRotation * Quaternion.Euler(change);
	}

	// Keys in lower case, so "easeType" and "easetype" read alike.
	static Hashtable Clean(Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args)
			clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		return clean;
	}

	static float Float(Hashtable a, string key, float otherwise)
	{
		return a[key] == null ? otherwise : Convert.ToSingle(a[key]);
	}

	// The whole vector under "position"/"scale"/"rotation" (a Vector3 or a Transform), else x/y/z over the current value.
	static Vector3 Resolve(Hashtable a, string key, Vector3 current)
	{
		object value = a[key];
		if (value is Vector3) return (Vector3)value;
		Transform other = value as Transform;
		if (other != null)
			return key == "position" ? other.position : key == "scale" ? other.localScale : other.eulerAngles;
		return new Vector3(Float(a, "x", current.x), Float(a, "y", current.y), Float(a, "z", current.z));
	}

	static Vector3 Amount(Hashtable a)
	{
		return new Vector3(Float(a, "x", 0f), Float(a, "y", 0f), Float(a, "z", 0f));
	}

	static float DeltaAngle(float a, float b)
	{
		return ((b - a) % 360f + 540f) % 360f - 180f;
	}

	// A swing that dies away: 0 at the start and at the end.
	static float Punch(float t)
	{
		return MathF.Sin(t * MathF.PI * 4f) * (1f - t);
	}

	static float Shake()
	{
		return UnityEngine.Random.Range(-1f, 1f);
	}

	static float Ease(string name, float t)
	{
		const float back = 1.70158f;
		switch (name)
		{
			case "easeinquad": return t * t;
			case "easeoutquad": return t * (2f - t);
			case "easeinback": return t * t * ((back + 1f) * t - back);
			case "easeoutback": { float u = t - 1f; return u * u * ((back + 1f) * u + back) + 1f; }
			case "spring": return 1f - MathF.Cos(t * MathF.PI * 2.5f) * (1f - t) * (1f - t);
			case "bounce":
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
			default: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t); // easeOutExpo, iTween's default
		}
	}
}
