// Stand-in for DOTween (namespace DG.Tweening): tweens that move their values each engine frame with
// their ease, delay and callbacks, on scaled or unscaled time, and sequences of them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
	/// <summary>
	/// Sequence's own ease is never applied, so SetEase on a sequence changes nothing in this stub.
	/// DOTween eases the sequence's whole timeline with it. Nested tweens still use their own
	/// eases.
	/// </summary>
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);
	public delegate void TweenCallback();

	public enum Ease { Linear, InQuad, OutQuad, InCubic, OutCubic, InOutCubic, InQuart, InOutCirc }

	public enum RotateMode { Fast, LocalAxisAdd }

	public class Tween {
		internal float delay, duration, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal bool unscaled, started, finished;
		internal TweenCallback onComplete;
		internal Action begin;
		internal Action<float> apply;
		internal UnityEngine.Object target;

		public float Duration() { return duration; }

		public void Kill(bool complete = false) {
			if (finished) return;
			if (complete) Goto(delay + duration);
			finished = true;
			DOTween.active.Remove(this);
		}

		internal virtual void Goto(float time) {
			if (finished || time < delay) return;
			if (!started) {
				started = true;
				if (begin != null) begin();
			}
			float p = duration <= 0f ? 1f : Mathf.Clamp01((time - delay) / duration);
			if (target != null && !target) {
				finished = true;
				return;
			}
			apply(DOTween.Evaluate(ease, p));
			if (p >= 1f) {
				finished = true;
				if (onComplete != null) onComplete();
			}
		}
	}

	public sealed class Tweener : Tween {
	}

	public sealed class Sequence : Tween {
		readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
		readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();

		internal Sequence() {
			ease = Ease.Linear;
		}

		public Sequence Append(Tween t) { return Insert(duration, t); }

		public Sequence AppendInterval(float interval) {
			duration += interval;
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback) {
			callbacks.Add(new KeyValuePair<float, TweenCallback>(duration, callback));
			return this;
		}

		public Sequence Insert(float atPosition, Tween t) {
			DOTween.active.Remove(t);
			items.Add(new KeyValuePair<float, Tween>(atPosition, t));
			duration = Math.Max(duration, atPosition + t.delay + t.duration);
			return this;
		}

		internal override void Goto(float time) {
			if (finished || time < delay) return;
			float local = time - delay;
			foreach (KeyValuePair<float, TweenCallback> c in callbacks.ToArray()) {
				if (local >= c.Key) {
					callbacks.Remove(c);
					c.Value();
				}
			}
			foreach (KeyValuePair<float, Tween> item in items) {
				if (local >= item.Key) item.Value.Goto(local - item.Key);
			}
			if (local >= duration) {
				finished = true;
				if (onComplete != null) onComplete();
			}
		}
	}

	public static class DOTween {
		internal static readonly List<Tween> active = new List<Tween>();

		public static Sequence Sequence() {
			Sequence s = new Sequence();
			active.Add(s);
			return s;
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
			float from = 0f;
			return Make(null, duration, () => from = getter(), p => setter(from + (endValue - from) * p));
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) {
			Color from = Color.white;
			return Make(null, duration, () => from = getter(), p => setter(Color.LerpUnclamped(from, endValue, p)));
		}

		internal static Tweener Make(UnityEngine.Object target, float duration, Action begin, Action<float> apply) {
			Tweener t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
			active.Add(t);
			return t;
		}

		/// <summary>Called once a frame by the engine stand-in.</summary>
		internal static void Step(float deltaTime, float unscaledDeltaTime) {
			foreach (Tween t in active.ToArray()) {
				if (t.finished) continue;
				t.elapsed += t.unscaled ? unscaledDeltaTime : deltaTime;
				t.Goto(t.elapsed);
				if (t.finished) active.Remove(t);
			}
		}

		internal static float Evaluate(Ease ease, float p) {
			switch (ease) {
				case Ease.InQuad: return p * p;
				case Ease.OutQuad: return 1f - (1f - p) * (1f - p);
				case Ease.InCubic: return p * p * p;
				case Ease.OutCubic: return 1f - (float)Math.Pow(1f - p, 3);
				case Ease.InOutCubic: return p < 0.5f ? 4f * p * p * p : 1f - (float)Math.Pow(-2f * p + 2f, 3) / 2f;
				case Ease.InQuart: return p * p * p * p;
				case Ease.InOutCirc: return p < 0.5f ? (1f - (float)Math.Sqrt(1f - 4f * p * p)) / 2f : ((float)Math.Sqrt(1f - (float)Math.Pow(-2f * p + 2f, 2)) + 1f) / 2f;
				default: return p;
			}
		}
	}

	public static class TweenSettingsExtensions {
		public static T SetEase<T>(this T t, Ease ease) where T : Tween {
			t.ease = ease;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween {
			t.delay = delay;
			return t;
		}

		/// <summary>True runs the tween on unscaled time, so it moves while timeScale is 0.</summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween {
			t.unscaled = isIndependentUpdate;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
			t.onComplete = action;
			return t;
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
			Vector3 from = Vector3.one;
			return DOTween.Make(target, duration, () => from = target.localScale, p => target.localScale = Vector3.LerpUnclamped(from, endValue, p));
		}

		/// <summary>
		/// The angles are interpolated component by component, so Fast turns from 350 to 10 back
		/// through 180 degrees in this stub. DOTween's Fast mode takes the short way round, through
		/// 0.
		/// </summary>
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
			Vector3 from = Vector3.zero;
			Vector3 to = endValue;
			return DOTween.Make(target, duration, () => {
				from = target.localEulerAngles;
				if (mode == RotateMode.LocalAxisAdd) to = from + endValue;
			}, p => target.localEulerAngles = Vector3.LerpUnclamped(from, to, p));
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) {
			Vector3 from = Vector3.zero;
			return DOTween.Make(target, duration, () => from = target.localPosition, p => target.localPosition = Vector3.LerpUnclamped(from, endValue, p));
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration) {
			float from = 0f;
			return DOTween.Make(target, duration, () => from = target.color.a, p => {
				Color c = target.color;
				c.a = from + (endValue - from) * p;
				target.color = c;
			});
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) {
			float from = 0f;
			return DOTween.Make(target, duration, () => from = target.alpha, p => target.alpha = from + (endValue - from) * p);
		}
	}
}
