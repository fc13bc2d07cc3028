// Stand-in for the iTween tweening script, not the original: a working tween component written from the
// game's calls. Each call adds an iTween component to the target that moves one value (position, scale,
// rotation, renderer alpha, audio volume) from its current value to the target over "time" seconds in its
// Update, then sends "oncomplete" by SendMessage and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Scale, RotateTo, RotateBy, Fade, Audio }

	Kind kind;
	Hashtable args;
	float time = 1f, delay, elapsed, lastEase;
	string easeType = "easeoutexpo", loopType = "none";
	bool isLocal, started, paused, done, reverse;
	Vector3 from, to;
	float fromValue, toValue;
	Material material;
	AudioSource audioSource;

	// ---- the calls the game makes ----

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0) {
			Debug.LogError("iTween Error: Hash requires an even number of arguments!");
			return hash;
		}
		for (int i = 0; i < args.Length - 1; i += 2) hash.Add(args[i], args[i + 1]);
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateTo); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }
	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Audio); }

	// The pitch is not tweened: the audio stand-in has no pitch.
	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		AudioTo(target, Hash("volume", volume, "pitch", pitch, "time", time));
	}

	// Pause/Resume every tween on the target.
	public static void Pause(GameObject target) { SetPaused(target, true); }
	public static void Resume(GameObject target) { SetPaused(target, false); }

	static void SetPaused(GameObject target, bool value)
	{
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>()) t.paused = value;
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null) return;
		Hashtable h = new Hashtable();
		foreach (DictionaryEntry e in args) h[e.Key.ToString().ToLowerInvariant()] = e.Value;
		if (kind == Kind.Fade) {
			if (h.ContainsKey("amount") && !h.ContainsKey("alpha")) h["alpha"] = h["amount"];
			// As iTween does: children fade too (each by its own tween, which sends no callback).
			if (!h.ContainsKey("includechildren") || (bool)h["includechildren"]) {
				for (int i = 0; i < target.transform.childCount; i++) {
					Hashtable c = (Hashtable)h.Clone();
					c["ischild"] = true;
					Launch(target.transform.GetChild(i).gameObject, c, kind);
				}
			}
		}
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = h;
		if (h.ContainsKey("time")) t.time = Number(h["time"]);
		if (h.ContainsKey("delay")) t.delay = Number(h["delay"]);
		if (h.ContainsKey("easetype")) t.easeType = h["easetype"].ToString().ToLowerInvariant();
		if (h.ContainsKey("looptype")) t.loopType = h["looptype"].ToString().ToLowerInvariant();
		if (h.ContainsKey("islocal")) t.isLocal = (bool)h["islocal"];
	}

	static float Number(object o) { return Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture); }

	static Vector3 Vec(object o)
	{
		if (o is Vector3) return (Vector3)o;
		if (o is Vector2) return (Vector2)o;
		if (o is Quaternion) return ((Quaternion)o).eulerAngles;
		if (o is Transform) return ((Transform)o).position;
		return Vector3.zero;
	}

	// ---- the running tween ----

	// Reads the start values when the tween begins (after its delay); a newer tween of the same kind on
	// the object replaces an older one still running, as in iTween.
	void Begin()
	{
		foreach (iTween other in gameObject.GetComponents<iTween>()) {
			if (other != this && other.started && !other.done && other.kind == kind) {
				other.done = true;
				Destroy(other);
			}
		}
		Transform tr = transform;
		switch (kind) {
			case Kind.Move:
				from = isLocal ? tr.localPosition : tr.position;
				to = Vec(args["position"]);
				break;
			case Kind.Scale:
				from = tr.localScale;
				to = Vec(args["scale"]);
				break;
			case Kind.RotateTo:
				from = isLocal ? tr.localRotation.eulerAngles : tr.rotation.eulerAngles;
				Vector3 target = Vec(args["rotation"]);
				to = new Vector3(from.x + Mathf.DeltaAngle(from.x, target.x), from.y + Mathf.DeltaAngle(from.y, target.y),
					from.z + Mathf.DeltaAngle(from.z, target.z));
				break;
			case Kind.RotateBy:
				to = Vec(args["amount"]) * 360f;   // amount is in full turns
				break;
			case Kind.Fade:
				Renderer r = GetComponent<Renderer>();
				if (r != null) {
					material = r.material;
					fromValue = material.color.a;
				}
				toValue = args.ContainsKey("alpha") ? Number(args["alpha"]) : 0f;
				break;
			case Kind.Audio:
				audioSource = args["audiosource"] as AudioSource;
				if (audioSource == null) audioSource = GetComponent<AudioSource>();
				if (audioSource == null) Debug.LogError("iTween Error: AudioTo requires an AudioSource.");
				else fromValue = audioSource.volume;
				toValue = args.ContainsKey("volume") ? Number(args["volume"]) : (audioSource != null ? audioSource.volume : 0f);
				break;
		}
		started = true;
	}

	void Update()
	{
		if (paused || done) return;
		if (!started) {
			if (delay > 0f) { delay -= Time.deltaTime; return; }
			Begin();
		}
		elapsed += Time.deltaTime;
		if (time > 0f && elapsed < time) { Apply(elapsed / time); return; }

		Apply(1f);
		Callback("oncomplete");
		if (done) return;   // the callback may have stopped this tween
		if (loopType == "loop") {
			elapsed = 0f;
			lastEase = 0f;
			if (kind != Kind.RotateBy) Apply(0f);
		} else if (loopType == "pingpong") {
			elapsed = 0f;
			reverse = !reverse;
		} else {
			done = true;
			Destroy(this);
		}
	}

	// p: 0..1 of the way from the start to the end (pingpong runs it backwards every other pass).
	void Apply(float p)
	{
		float e = Ease(reverse ? 1f - p : p);
		Transform tr = transform;
		switch (kind) {
			case Kind.Move:
				if (isLocal) tr.localPosition = Vector3.LerpUnclamped(from, to, e);
				else tr.position = Vector3.LerpUnclamped(from, to, e);
				break;
			case Kind.Scale:
				tr.localScale = Vector3.LerpUnclamped(from, to, e);
				break;
			case Kind.RotateTo:
				Quaternion q = Quaternion.Euler(Vector3.LerpUnclamped(from, to, e));
				if (isLocal) tr.localRotation = q; else tr.rotation = q;
				break;
			case Kind.RotateBy:
				// rotates by the eased part of the amount not applied yet, about the object's own axes
				tr.localRotation = tr.localRotation * Quaternion.Euler(to * (e - lastEase));
				lastEase = e;
				break;
			case Kind.Fade:
				if (material != null) {
					Color c = material.color;
					c.a = fromValue + (toValue - fromValue) * e;
					material.color = c;
				}
				break;
			case Kind.Audio:
				if (audioSource != null) audioSource.volume = fromValue + (toValue - fromValue) * e;
				break;
		}
	}

	float Ease(float t)
	{
		if (t <= 0f) return 0f;
		if (t >= 1f) return 1f;
		switch (easeType) {
			case "easeinoutsine": return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case "easeinsine": return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case "easeoutsine": return Mathf.Sin(t * Mathf.PI / 2f);
			case "easeinquad": return t * t;
			case "easeoutquad": return t * (2f - t);
			case "easeoutexpo": return 1f - Mathf.Pow(2f, -10f * t);
			default: return t;   // linear, and the curves the game does not use
		}
	}

	void Callback(string key)
	{
		if (!args.ContainsKey(key) || args.ContainsKey("ischild") || args[key] == null) return;
		GameObject target = gameObject;
		if (args.ContainsKey(key + "target")) {
			target = args[key + "target"] as GameObject;
			if (target == null) return;   // the receiver is gone
		}
		target.SendMessage(args[key].ToString(), args[key + "params"], SendMessageOptions.DontRequireReceiver);
	}
}
