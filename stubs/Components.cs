/*
 * Stand-in for the Unity engine's built-in components and UI, not the engine itself: the state
 * that the game's scripts read and write, which the frame loop moves and the host prints. Nothing
 * is drawn; a sprite is a blank placeholder with a name.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual float WorldRadius => 0f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float WorldRadius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * System.Math.Max(System.Math.Abs(scale.x), System.Math.Abs(scale.y));
            }
        }
    }

    public class Canvas : Behaviour { }

    /// <summary>An orthographic camera over a screen of pixelWidth × pixelHeight.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 800, pixelHeight = 600;

        public static Camera main
        {
            get
            {
                GameObject go = Engine.Live().Find(g => g.CompareTag("MainCamera") && g.GetComponent<Camera>() != null);
                return go?.GetComponent<Camera>();
            }
        }

        float UnitsPerPixel => 2f * orthographicSize / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3(cam.x + (position.x - pixelWidth / 2f) * UnitsPerPixel, cam.y + (position.y - pixelHeight / 2f) * UnitsPerPixel, cam.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3((position.x - cam.x) / UnitsPerPixel + pixelWidth / 2f, (position.y - cam.y) / UnitsPerPixel + pixelHeight / 2f, position.z - cam.z);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in calls)
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1f;
        [SerializeField] float m_Value;

        /// <summary>Kept between minValue and maxValue.</summary>
        public float value
        {
            get => m_Value;
            set => m_Value = System.Math.Clamp(value, minValue, maxValue);
        }
    }
}
