// A small replacement for the LeanTween tweening library, with what the game calls: move an
// object to a point over a time, after an optional delay. The tweens are driven, frame by frame,
// by the Update of a script on an object of the scene named "~LeanTween".
using System.Collections.Generic;
using UnityEngine;

public class LTDescr {
	internal GameObject gameObject;
	internal Vector3 from, to;
	internal float start, time, delay;

	public LTDescr setDelay(float delay) {
		this.delay = delay;
		return this;
	}
}

public static class LeanTween {
	/// <summary>
	/// Moves the object's position to "to" over time seconds, ending exactly on it.
	/// </summary>
	public static LTDescr move(GameObject gameObject, Vector3 to, float time) {
		GameObject runner = GameObject.Find("~LeanTween") ?? new GameObject("~LeanTween");
		var tween = new LTDescr { gameObject = gameObject, from = gameObject.transform.position, to = to, start = Time.time, time = time };
		(runner.GetComponent<LeanTweenRunner>() ?? runner.AddComponent<LeanTweenRunner>()).tweens.Add(tween);
		return tween;
	}
}

class LeanTweenRunner : MonoBehaviour {
	internal readonly List<LTDescr> tweens = new List<LTDescr>();

	void Update() {
		foreach (LTDescr tween in tweens.ToArray()) {
			float done = (Time.time - tween.start - tween.delay) / tween.time;
			if (tween.gameObject == null) {
				tweens.Remove(tween);
			}
			else if (done >= 1) {
				tween.gameObject.transform.position = tween.to;
				tweens.Remove(tween);
			}
			else if (done > 0) {
				tween.gameObject.transform.position = tween.from + (tween.to - tween.from) * done;
			}
		}
	}
}
