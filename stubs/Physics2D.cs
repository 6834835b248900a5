// Stand-in for the Unity engine's 2D physics (Collider2D, Collision2D): no simulation; the host
// delivers contacts through Engine.Touch.
namespace UnityEngine
{
    /// <summary>
    /// A solid collider, or a trigger.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A contact with a solid collider.
    /// </summary>
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject
        {
            get;
            private set;
        }
    }
}
