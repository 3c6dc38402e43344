// Stand-in for DOTween (DG.Tweening): the tweens the game starts, SetEase, OnComplete and onComplete. Written here from
// what the game calls; it is not the real DOTween library. Each tween starts from the value at its creation, lasts
// its duration, eases OutQuad unless set, calls onComplete once at its end, and stops silently when its target is
// destroyed. Punch and shake move about the start value and end on it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only four eases exist in this stub; DOTween itself offers many more, such as the Sine,
    /// Cubic, Elastic and Bounce families.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, OutBack }

    public delegate void TweenCallback();

    public class Tween
    {
        public TweenCallback onComplete;
        internal Ease ease = Ease.OutQuad;
    }

    public class Tweener : Tween
    {
        static readonly List<Tweener> running = new List<Tweener>();
        static TweenUpdater updater;

        readonly UnityEngine.Object _target;
        readonly float _duration;
        readonly Action<float> _apply;
        float _elapsed;

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply, Ease ease = Ease.OutQuad)
        {
            _target = target;
            _duration = duration;
            _apply = apply;
            this.ease = ease;
            if (updater == null)
            {
                running.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<TweenUpdater>();
            }
            running.Add(this);
        }

        bool TargetAlive { get { return _target is Material m ? m.owner != null : _target != null; } }

        static float Eased(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutBack: t -= 1; return t * t * (2.70158f * t + 1.70158f) + 1;
                default: return t * (2 - t);
            }
        }

        internal static void UpdateAll(float dt)
        {
            foreach (Tweener tw in running.ToArray())
            {
                if (!tw.TargetAlive) { running.Remove(tw); continue; }
                tw._elapsed += dt;
                float t = tw._duration > 0 ? Math.Min(1, tw._elapsed / tw._duration) : 1;
                Engine.Guard(() => tw._apply(Eased(tw.ease, t)));
                if (t < 1) continue;
                running.Remove(tw);
                Engine.Guard(() => tw.onComplete?.Invoke());
            }
        }
    }

    /// <summary>The updater object that runs every tween, kept across scene loads.</summary>
    public class TweenUpdater : MonoBehaviour
    {
        void Update() { Tweener.UpdateAll(Time.deltaTime); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return Vector3.Lerp(a, b, t); }
        static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = target.position;
            return new Tweener(target, duration, e =>
            {
                Vector3 p = Lerp(from, endValue, e);
                target.position = snapping ? new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z)) : p;
            });
        }

        /// <summary>Moves one axis (0 x, 1 y) of the world or local position, leaving the others as they are.</summary>
        static Tweener MoveAxis(Transform target, int axis, float endValue, float duration, bool local)
        {
            Vector3 start = local ? target.localPosition : target.position;
            float from = axis == 0 ? start.x : start.y;
            return new Tweener(target, duration, e =>
            {
                Vector3 p = local ? target.localPosition : target.position;
                if (axis == 0) p.x = Lerp(from, endValue, e);
                else p.y = Lerp(from, endValue, e);
                if (local) target.localPosition = p;
                else target.position = p;
            });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) { return MoveAxis(target, 0, endValue, duration, false); }
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) { return MoveAxis(target, 1, endValue, duration, false); }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) { return MoveAxis(target, 0, endValue, duration, true); }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) { return MoveAxis(target, 1, endValue, duration, true); }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localPosition;
            return new Tweener(target, duration, e => target.localPosition = Lerp(from, endValue, e));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return new Tweener(target, duration, e => target.localScale = Lerp(from, endValue, e));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Swings about the start by punch, dying out, ending on the start.</summary>
        static float Swing(float t, int vibrato) { return (float)(Math.Sin(t * Math.PI * Math.Max(1, vibrato)) * (1 - t)); }

        /// <summary>
        /// elasticity is ignored in this stub, both here and in DOPunchRotation, and the damped
        /// sine swings back past the start just as far as it went out. In DOTween, elasticity
        /// scales how far the punch goes back beyond the start, and 0 means not at all.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 from = target.localScale;
            return new Tweener(target, duration, t => target.localScale = from + punch * Swing(t, vibrato), Ease.Linear);
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Quaternion from = target.localRotation;
            return new Tweener(target, duration, t => target.localRotation = from * Quaternion.Euler(punch * Swing(t, vibrato)), Ease.Linear);
        }

        static Vector3 Shake(float strength, float t, bool fadeOut)
        {
            float s = t >= 1 ? 0 : strength * (fadeOut ? 1 - t : 1);
            return new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), 0);
        }

        /// <summary>
        /// vibrato and randomness are ignored in this stub, which picks a fresh random offset on x
        /// and y every frame. DOTween uses vibrato for how many shakes happen and randomness for
        /// how much their direction varies. The camera shake below works the same way here.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            Vector3 from = target.localScale;
            return new Tweener(target, duration, t => target.localScale = from + Shake(strength, t, fadeOut), Ease.Linear);
        }

        public static Tweener DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            Vector3 from = target.transform.position;
            return new Tweener(target, duration, t => target.transform.position = from + Shake(strength, t, fadeOut), Ease.Linear);
        }

        /// <summary>Tweens the alpha of a colour read and written through the two calls.</summary>
        static Tweener Fade(UnityEngine.Object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            float from = get().a;
            return new Tweener(target, duration, e => { Color c = get(); c.a = Lerp(from, endValue, e); set(c); });
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }
    }
}
