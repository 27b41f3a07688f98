// Stands in for the tween library the scripts call (iTween.MoveTo, iTween.ScaleTo, iTween.Hash).
// A tween is this component on its target: it eases linearly over "time" seconds of game time
// (default 1) and ends on the exact value asked. Any "easetype" is taken as linear.
// A new tween of the same kind on the same target replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	bool scale;
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// Moves the target's position to the "x" and/or "y" asked.
	public static void MoveTo(GameObject target, Hashtable args) {
		Vector3 to = target.transform.position;
		if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
		Begin(target, false, target.transform.position, to, args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f);
	}

	/// Scales the target's localScale to the scale asked.
	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		Begin(target, true, target.transform.localScale, scale, time);
	}

	static void Begin(GameObject target, bool scale, Vector3 from, Vector3 to, float time) {
		iTween tween = null;
		foreach (iTween t in target.GetComponents<iTween>()) if (t.scale == scale) tween = t;
		if (tween == null) { tween = target.AddComponent<iTween>(); tween.scale = scale; }
		tween.from = from; tween.to = to; tween.time = time; tween.elapsed = 0;
		tween.enabled = true;
	}

	void Update() {
		elapsed += Time.deltaTime;
		bool done = elapsed >= time;
		Vector3 v = done ? to : Vector3.Lerp(from, to, elapsed / time);
		if (scale) transform.localScale = v; else transform.position = v;
		if (done) enabled = false;
	}
}
