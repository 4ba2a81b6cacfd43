/*
 * Stands in for the iTween animation plug-in: a small working tween. MoveTo, MoveFrom, FadeTo and
 * ShakeScale add an iTween component to the target that changes it frame by frame over "time"
 * seconds and at the end sends "oncomplete" to "oncompletetarget" (the target by default). Keys the
 * scripts use: position, x, y, time, islocal, oncomplete, oncompletetarget.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Vector3 from, to, shake, scale;
	float alphaFrom, alphaTo, duration, elapsed;
	bool local;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Move(target, args, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Move(target, args, true); }

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		iTween tween = Launch(target, "fade", Hash("time", time));
		// This fades only this object's own renderer, whereas iTween's FadeTo also fades the
		// children by default.
		Renderer renderer = target.GetComponent<Renderer>();
		tween.alphaFrom = renderer != null ? renderer.material.color.a : alpha;
		tween.alphaTo = alpha;
	}

	public static void ShakeScale(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "shake", args);
		tween.scale = target.transform.localScale;
		tween.shake = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
	}

	static void Move(GameObject target, Hashtable args, bool backwards)
	{
		iTween tween = Launch(target, "move", args);
		Vector3 here = tween.local ? target.transform.localPosition : target.transform.position;
		Vector3 there = here;
		if (args["position"] is Vector3 position) there = position;
		else if (args["position"] is Transform t) there = t.position;
		there = new Vector3(Number(args, "x", there.x), Number(args, "y", there.y), Number(args, "z", there.z));
		tween.from = backwards ? there : here;
		tween.to = backwards ? here : there;
		tween.Apply(0f);
	}

	static iTween Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.duration = Number(args, "time", 1f);
		tween.local = args["islocal"] is bool local && local;
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
		return tween;
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = duration > 0 ? Mathf.Clamp(elapsed / duration, 0f, 1f) : 1f;
		Apply(k);
		if (k < 1f) return;
		Destroy(this);
		if (oncomplete != null && oncompletetarget != null)
			oncompletetarget.SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
	}

	void Apply(float k)
	{
		if (kind == "move")
		{
			// The value moves evenly with elapsed time, whereas iTween eases by default with
			// easeOutExpo.
			Vector3 p = from + (to - from) * k;
			if (local) transform.localPosition = p;
			else transform.position = p;
		}
		else if (kind == "fade" && GetComponent<Renderer>() != null)
		{
			Color c = GetComponent<Renderer>().material.color;
			c.a = Mathf.Lerp(alphaFrom, alphaTo, k);
			GetComponent<Renderer>().material.color = c;
		}
		else if (kind == "shake")
		{
			float left = k < 1f ? 1f - k : 0f;
			transform.localScale = scale + Vector3.Scale(shake, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * left;
		}
	}
}
