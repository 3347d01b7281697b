// Stand-in for the Unity engine, not the engine: game objects and the components the scripts use, with no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // takes effect at the end of the frame
        public static void Destroy(GameObject obj)
        {
            Engine.destroyed.Add(obj);
        }

        // a copy of the object with copies of its components; prefabs wait inactive here, so the copy is made active
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.components.Clear();
            foreach (Component component in original.components)
            {
                // Components are copied shallowly, so a cloned script's field that points at a
                // component of the original still points at the original, whereas Unity remaps
                // such references to the copy and also copies the original's children.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.parent = parent;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        // a new object is part of the scene at once
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here. OnEnable and OnDisable are not sent, and a parent's
            // state does not affect its children, unlike in Unity.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake and OnEnable are not called here, while Unity calls them when a component is
            // added. RequireComponent is not honoured either.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
    }

    // the engine sends Start, Update, FixedUpdate and OnTrigger* to these by name
    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent;

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            rotation = relativeTo == Space.World ? Quaternion.Euler(eulers) * rotation : rotation * Quaternion.Euler(eulers);
        }
    }

    // unit mass, no gravity: the physics step moves the transform by velocity
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity += force * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    // an axis-aligned box of this size, centred on the transform
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    // no mesh-shaped collision in the stand-in
    public class MeshCollider : Collider
    {
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                foreach (GameObject obj in Engine.objects)
                {
                    if (obj.activeSelf && obj.tag == "MainCamera")
                    {
                        return obj.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }
    }

    public class CanvasRenderer : Component
    {
        private float alpha = 1;

        public float GetAlpha() => alpha;

        public void SetAlpha(float alpha)
        {
            this.alpha = alpha;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        private Color[,] pixels;

        public Texture2D(int width, int height)
        {
            pixels = new Color[width, height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[x, y] = color;
        }

        public Color GetPixel(int x, int y) => pixels[x, y];

        // nothing to upload without a renderer
        public void Apply()
        {
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];

        public void Clear()
        {
            vertices = new Vector3[0];
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
