// Stand-in for UnityEngine.Input (the Unity engine is not available here): the host sets the
// pointer for each frame.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool held, wasHeld;

        /// <summary>Sets the pointer for the next frame (screen pixels) and whether the button is down.</summary>
        public static void f_Set(Vector3 position, bool down)
        {
            mousePosition = position;
            held = down;
        }

        public static bool GetMouseButton(int button) => held;

        public static bool GetMouseButtonDown(int button) => held && !wasHeld;

        public static bool GetMouseButtonUp(int button) => !held && wasHeld;
    }
}
