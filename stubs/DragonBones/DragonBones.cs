// Stand-in for the DragonBones Unity runtime (UnityArmatureComponent, its Animation, EventObject, ListenerDelegate).
// Written here from what the game calls; it is not the real DragonBones library. Nothing is drawn: every armature
// advances on one clock each frame, hidden or not; each loop of an animation lasts one second.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class EventObject
    {
        public const string COMPLETE = "complete";
        public string type;
        public string animationName;
    }

    public class Animation
    {
        readonly UnityArmatureComponent _armature;
        int _playTimes;
        double _elapsed;

        internal Animation(UnityArmatureComponent armature) { _armature = armature; }

        /// <summary>The names this armature has; empty means any name plays.</summary>
        public List<string> animationNames { get { return _armature._animationNames; } }
        public string lastAnimationName { get; private set; }
        public bool isPlaying { get; private set; }

        /// <summary>playTimes above 0 ends after that many loops with a "complete" event; 0 or -1 loops.</summary>
        public void Play(string animationName, int playTimes = -1)
        {
            if (animationNames.Count > 0 && !animationNames.Contains(animationName))
            {
                Debug.LogWarning("Non-existent animation. " + animationName);
                return;
            }
            lastAnimationName = animationName;
            _playTimes = playTimes;
            _elapsed = 0;
            isPlaying = true;
        }

        /// <summary>
        /// progress is ignored in this stub, which only records the name and stops; the real
        /// runtime poses the armature at that fraction of the animation.
        /// </summary>
        public void GotoAndStopByProgress(string animationName, float progress)
        {
            lastAnimationName = animationName;
            isPlaying = false;
        }

        internal void Advance(double dt)
        {
            // Here -1 loops just like 0; in DragonBones, -1 means the play count stored in the
            // animation's data.
            if (!isPlaying || _playTimes <= 0) return;
            _elapsed += dt;
            if (_elapsed < _playTimes - 1e-6) return;
            isPlaying = false;
            // Only complete events exist in this stub; the real runtime also sends start,
            // loop-complete and frame events.
            _armature.Dispatch(new EventObject { type = EventObject.COMPLETE, animationName = lastAnimationName });
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        static readonly List<UnityArmatureComponent> all = new List<UnityArmatureComponent>();

        static UnityArmatureComponent()
        {
            Engine.AfterUpdate += () =>
            {
                foreach (UnityArmatureComponent a in all.ToArray())
                    if (a.destroyed) all.Remove(a);
                    else a.animation.Advance(Time.deltaTime);
            };
            Engine.Resetting += all.Clear;
        }

        [SerializeField] internal List<string> _animationNames = new List<string>();
        readonly Dictionary<string, List<ListenerDelegate<EventObject>>> _listeners = new Dictionary<string, List<ListenerDelegate<EventObject>>>();

        public UnityArmatureComponent()
        {
            animation = new Animation(this);
            all.Add(this);
        }

        public Animation animation { get; }
        public int sortingOrder { get; set; }

        public void AddDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            if (!_listeners.TryGetValue(type, out List<ListenerDelegate<EventObject>> list))
                _listeners[type] = list = new List<ListenerDelegate<EventObject>>();
            if (!list.Contains(listener)) list.Add(listener);
        }

        public void RemoveDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            if (_listeners.TryGetValue(type, out List<ListenerDelegate<EventObject>> list)) list.Remove(listener);
        }

        internal void Dispatch(EventObject e)
        {
            if (!_listeners.TryGetValue(e.type, out List<ListenerDelegate<EventObject>> list)) return;
            foreach (ListenerDelegate<EventObject> listener in list.ToArray()) Engine.Guard(() => listener(e.type, e));
        }
    }
}
