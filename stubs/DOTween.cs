// Stand-in for DOTween, not the real thing: only the shake tween that the game calls, played on the
// Unity stand-in's frames. Easing, vibrato and randomness do not shape it.
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { Linear }

	public delegate void TweenCallback ();

	public class Tweener {
		internal TweenCallback onComplete;

		public Tweener SetEase (Ease ease) { return this; }
		public Tweener OnComplete (TweenCallback action) { onComplete = action; return this; }
	}

	public static class ShortcutExtensions {
		static readonly System.Random random = new ();

		// For duration seconds the scale moves by random offsets within strength around its start
		// value; then it is put back and the OnComplete callback runs.
		public static Tweener DOShakeScale (this Transform target, float duration, Vector3 strength, int vibrato, float randomness) {
			var tween = new Tweener ();
			var start = target.localScale;
			float end = Time.time + duration;
			World.Add (() => {
				if (Time.time < end) {
					target.localScale = new Vector3 (start.x + Offset (strength.x), start.y + Offset (strength.y), start.z + Offset (strength.z));
					return true;
				}
				target.localScale = start;
				tween.onComplete?.Invoke ();
				return false;
			});
			return tween;
		}

		static float Offset (float strength) => (float)(random.NextDouble () * 2 - 1) * strength;
	}
}
