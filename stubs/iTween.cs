// Stand-in for iTween (global namespace, as the game uses it): MoveTo, ScaleTo, PunchScale and
// RotateTo as a component that moves, scales, punches (out and back) or turns its object over
// the time given, in scaled time, linearly; "looptype" "loop" starts it again. A new tween of the
// same kind on an object replaces the one running there.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;
	bool loop;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch (target, "move", target.transform.position, (Vector3)args ["position"], args);
	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		MoveTo (target, Hash ("position", position, "time", time));
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch (target, "scale", target.transform.localScale, (Vector3)args ["scale"], args);
	}

	public static void PunchScale (GameObject target, Hashtable args)
	{
		Launch (target, "punch", target.transform.localScale, (Vector3)args ["amount"], args);
	}

	public static void PunchScale (GameObject target, Vector3 amount, float time)
	{
		PunchScale (target, Hash ("amount", amount, "time", time));
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Launch (target, "rotate", target.transform.rotation.eulerAngles, (Vector3)args ["rotation"], args);
	}

	static void Launch (GameObject target, string kind, Vector3 from, Vector3 to, Hashtable args)
	{
		target.components.RemoveAll (c => c is iTween && ((iTween)c).kind == kind);
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.loop = (args ["looptype"] as string) == "loop";
		tween.time = args.ContainsKey ("speed")
			? Vector3.Distance (from, to) / Convert.ToSingle (args ["speed"])
			: Convert.ToSingle (args ["time"]);
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float p = time <= 0 ? 1 : Math.Min (elapsed / time, 1);
		if (time - elapsed < 1e-4f)
			p = 1;
		if (kind == "move")
			transform.position = from + (to - from) * p;
		else if (kind == "scale")
			transform.localScale = from + (to - from) * p;
		else if (kind == "punch")
			transform.localScale = from + to * (float)Math.Sin (Math.PI * p);
		else
			transform.rotation = new Quaternion { eulerAngles = from + (to - from) * p };
		if (p < 1)
			return;
		if (loop)
			elapsed = 0;
		else
			Destroy (this);
	}
}
