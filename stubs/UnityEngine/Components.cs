// Stand-in for the Unity engine: the components that src/ uses, holding their state; no physics or rendering.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public static Camera main => GameObject.scene.FirstOrDefault(gameObject => gameObject.tag == "MainCamera")?.GetComponent<Camera>();

        // A perspective view along the camera's +Z with a 60° vertical field on an 800 x 600 screen;
        // position.z is the depth in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var unitsPerPixel = position.z * MathF.Tan(Mathf.PI / 6) / 300;
            var local = new Vector3((position.x - 400) * unitsPerPixel, (position.y - 300) * unitsPerPixel, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Light : Component
    {
        public float intensity { get; set; } = 1;
    }

    public class Material : Object
    {
        public readonly Dictionary<string, Color> colors = new();

        public void SetColor(string name, Color value) => colors[name] = value;

        public Color GetColor(string name) => colors.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        Material[] slots = new Material[1];

        public bool enabled { get; set; } = true;

        public Material material
        {
            get => slots[0];
            set => slots[0] = value;
        }

        // Both ways a copy of the array, as in Unity.
        public Material[] materials
        {
            get => (Material[])slots.Clone();
            set => slots = (Material[])value.Clone();
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new();

        public float speed { get; set; } = 1;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop is called here, while in Unity it turns false when the
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Canvas : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class CharacterController : Component
    {
    }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePosition = 14,
        FreezeRotation = 112,
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
    }

    public class FixedJoint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }

    public class LineRenderer : Component
    {
        readonly Vector3[] positions = new Vector3[2];

        /// <summary>
        /// positionCount is fixed at 2 here, unlike Unity, where it can be set.
        /// </summary>
        public int positionCount => positions.Length;

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The argument is ignored: unlike Unity, AddComponent does not add the required component.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
