// Stand-in of the iTween animation plug-in: ValueTo, MoveTo and EaseType as the game's scripts call them.
// Written from those callers. Each tween is an iTween component on the target that advances in its
// Update by Time.deltaTime: after "delay" it runs for "time" seconds (default 1), sends "onupdate" with
// each value (a float for numbers, or a Color or Vector3) to "onupdatetarget" (default: the target) and
// "oncomplete" to the target, then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutExpo,
		easeOutCirc
	}

	const float Epsilon = 0.0001f;

	Hashtable args;
	bool move;
	bool begun;
	float clock;
	float delay;
	float duration;
	EaseType ease;
	// ValueTo: numbers are kept as Vector3 (x only), colours as Color
	object from;
	object to;
	// MoveTo
	bool isLocal;
	Vector3 moveFrom;
	Vector3 moveTo;

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	static void Launch(GameObject target, Hashtable args, bool move)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = (Hashtable)args.Clone();
		tween.move = move;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.ease = EaseType.easeOutExpo;
		if (args["easetype"] is EaseType)
		{
			tween.ease = (EaseType)args["easetype"];
		}
		else if (args["easetype"] is string)
		{
			tween.ease = (EaseType)Enum.Parse(typeof(EaseType), (string)args["easetype"]);
		}
		if (!move)
		{
			tween.from = args["from"];
			tween.to = args["to"];
		}
		tween.isLocal = args.Contains("islocal") && Convert.ToBoolean(args["islocal"]);
		Debug.Log("iTween: " + (move ? "MoveTo " : "ValueTo ") + target.name + " over " + tween.duration + " s after " + tween.delay + " s");
	}

	void Update()
	{
		// a copy made by Instantiate carries no tween
		if (args == null)
		{
			Destroy(this);
			return;
		}
		clock += Time.deltaTime;
		if (clock < delay - Epsilon)
		{
			return;
		}
		if (!begun)
		{
			begun = true;
			if (move)
			{
				moveFrom = isLocal ? transform.localPosition : transform.position;
				moveTo = new Vector3(Axis("x", moveFrom.x), Axis("y", moveFrom.y), Axis("z", moveFrom.z));
			}
		}
		bool done = clock >= delay + duration - Epsilon;
		float t = done || duration <= 0f ? 1f : Eased(Math.Max(0f, (clock - delay) / duration));
		if (move)
		{
			Vector3 p = new Vector3(Lerp(moveFrom.x, moveTo.x, t), Lerp(moveFrom.y, moveTo.y, t), Lerp(moveFrom.z, moveTo.z, t));
			if (isLocal)
			{
				transform.localPosition = p;
			}
			else
			{
				transform.position = p;
			}
		}
		else if (args.Contains("onupdate"))
		{
			GameObject updateTarget = args["onupdatetarget"] as GameObject;
			if (updateTarget == null)
			{
				updateTarget = gameObject;
			}
			updateTarget.SendMessage((string)args["onupdate"], ValueAt(t), SendMessageOptions.DontRequireReceiver);
		}
		if (done)
		{
			Destroy(this);
			if (args.Contains("oncomplete"))
			{
				gameObject.SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	float Axis(string key, float current)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : current;
	}

	object ValueAt(float t)
	{
		if (from is Color)
		{
			Color a = (Color)from;
			Color b = (Color)to;
			return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
		}
		if (from is Vector3)
		{
			Vector3 a = (Vector3)from;
			Vector3 b = (Vector3)to;
			return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
		}
		return Lerp(Convert.ToSingle(from), Convert.ToSingle(to), t);
	}

	static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * t;
	}

	float Eased(float t)
	{
		switch (ease)
		{
			case EaseType.easeOutCirc:
				t -= 1f;
				return (float)Math.Sqrt(1f - t * t);
			default:
				return t >= 1f ? 1f : 1f - (float)Math.Pow(2f, -10f * t);
		}
	}
}
