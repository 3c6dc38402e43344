// Stand-in for Unity's UI (UnityEngine.UI Button, Text, Image; UnityEngine.Events UnityEvent; UnityEngine.EventSystems
// EventSystem) and scene loading (UnityEngine.SceneManagement). Written here from what the game calls; it is not the
// real Unity library. A UI element's rect is its RectTransform's world position +- sizeDelta/2, in world units.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) Engine.Guard(() => call());
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color _color = Color.white;
        public Color color { get { return _color; } set { _color = value; } }

        internal static bool Contains(Component c, Vector2 p)
        {
            if (!(c.transform is RectTransform rt)) return false;
            Vector2 d = p - (Vector2)rt.position;
            return System.Math.Abs(d.x) < rt.sizeDelta.x / 2 && System.Math.Abs(d.y) < rt.sizeDelta.y / 2;
        }
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        [SerializeField] string _text = "";
        public string text { get { return _text; } set { _text = value; } }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        [SerializeField] bool _interactable = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        public bool interactable { get { return _interactable; } set { _interactable = value; } }

        /// <summary>The latest made active, interactable button whose rect holds the point.</summary>
        internal static Button Under(Vector2 p)
        {
            Button best = null;
            foreach (Button b in Engine.Active<Button>())
                if (b.enabled && b._interactable && Graphic.Contains(b, p) && (best == null || b.id > best.id)) best = b;
            return best;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void OnEnable() { current = this; }

        /// <summary>Whether the pointer is in the rect of an active Image or Text.</summary>
        public bool IsPointerOverGameObject()
        {
            foreach (UI.Graphic g in Engine.Active<UI.Graphic>())
                if (g.enabled && UI.Graphic.Contains(g, Input.World)) return true;
            return false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The swap happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            Engine.asyncOps.Add(op);
            return op;
        }
    }
}
