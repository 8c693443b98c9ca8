// Stand-in for the Unity engine, which is not rebuilt here: only the members the scripts call. The
// host does the physics engine's part: it moves the bodies and says which layers a collider touches.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public Vector2 position { get; set; }
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Set by the host's physics step: the layers this collider touches now.
        /// </summary>
        public LayerMask TouchedLayers;

        public bool IsTouchingLayers(int layerMask)
        {
            return 0 != (TouchedLayers & layerMask);
        }
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    /// <summary>
    /// A set of layers, one bit a layer.
    /// </summary>
    public struct LayerMask
    {
        private int _mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask._mask;
        }

        public static implicit operator LayerMask(int mask)
        {
            return new LayerMask { _mask = mask };
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }
}
