// Stand-in for Unity's Input and its mouse messages (OnMouseDown, OnMouseDrag, OnMouseUp, OnMouseUpAsButton) and
// UI button clicks. The host gives the pointer as a world point and up/down. Written here from what the game calls;
// it is not the real Unity library.
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Input
    {
        static Vector2 pointer;
        static bool held, wasHeld, down, up;
        static GameObject mouseTarget;
        static Button pressedButton;

        internal static void SetPointer(Vector2 world, bool isDown)
        {
            pointer = world;
            held = isDown;
        }

        internal static void SetPointer(bool isDown) { held = isDown; }

        internal static Vector2 World { get { return pointer; } }

        internal static void Reset()
        {
            pointer = Vector2.zero;
            held = wasHeld = down = up = false;
            mouseTarget = null;
            pressedButton = null;
        }

        internal static void BeginFrame()
        {
            down = held && !wasHeld;
            up = !held && wasHeld;
            wasHeld = held;
        }

        public static Vector3 mousePosition
        {
            get
            {
                Camera cam = Camera.main;
                Vector3 p = cam != null ? cam.WorldToScreenPoint(pointer) : Vector3.zero;
                return new Vector3(p.x, p.y, 0);
            }
        }

        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2 always read false here, unlike Unity, which
        /// also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        static bool Over(GameObject go)
        {
            foreach (Collider2D c in go.GetComponents<Collider2D>())
                if (c.enabled && c.OverlapPoint(pointer)) return true;
            return false;
        }

        /// <summary>
        /// Only OnMouseDown, OnMouseDrag, OnMouseUp and OnMouseUpAsButton are sent here; Unity also
        /// sends OnMouseEnter, OnMouseOver and OnMouseExit.
        /// </summary>
        internal static void SendPointerMessages()
        {
            if (down)
            {
                Collider2D hit = Physics2D.Topmost(pointer, ~(1 << 2));
                mouseTarget = hit != null ? hit.gameObject : null;
                if (mouseTarget != null) Engine.SendTo(mouseTarget, "OnMouseDown");
                pressedButton = Button.Under(pointer);
            }
            else if (up)
            {
                GameObject target = mouseTarget;
                mouseTarget = null;
                if (target != null)
                {
                    Engine.SendTo(target, "OnMouseUp");
                    if (target.activeInHierarchy && Over(target)) Engine.SendTo(target, "OnMouseUpAsButton");
                }
                Button pressed = pressedButton;
                pressedButton = null;
                if (pressed != null && pressed == Button.Under(pointer)) pressed.onClick.Invoke();
            }
            else if (held && mouseTarget != null) Engine.SendTo(mouseTarget, "OnMouseDrag");
        }
    }
}
