// Stand-in for Unity's built-in components and assets, kept as data: no rendering, sound, animation or physics runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetColor(string name, Color value) { values[name] = value; }
        public float GetFloat(string name) { object v; return values.TryGetValue(name, out v) ? (float)v : 0f; }
        public Color GetColor(string name) { object v; return values.TryGetValue(name, out v) ? (Color)v : new Color(); }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
        /// <summary>
        /// The trigger stays set here, because no transition consumes it. Unity resets a trigger
        /// once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }

        internal override Component CloneFor(GameObject owner)
        {
            Animator copy = (Animator)base.CloneFor(owner);
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never goes back to false in this stub. In Unity it turns false when the clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Once set, isPlaying stays true. Unity's particle system stops playing when a non-looping
        /// effect finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Renderer : Component
    {
        Material instance;
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName;
        /// <summary>
        /// With no material assigned, the first read makes a new white material. Unity instead
        /// copies the renderer's shared material.
        /// </summary>
        public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }
        MaterialPropertyBlock block = new MaterialPropertyBlock();

        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.values.Clear();
            foreach (KeyValuePair<string, object> p in block.values) properties.values[p.Key] = p.Value;
        }
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block = new MaterialPropertyBlock();
            foreach (KeyValuePair<string, object> p in properties.values) block.values[p.Key] = p.Value;
        }

        internal override Component CloneFor(GameObject owner)
        {
            Renderer copy = (Renderer)base.CloneFor(owner);
            if (instance != null) copy.instance = (Material)Instantiate(instance);
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        Dictionary<int, float> weights = new Dictionary<int, float>();
        public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
        public float GetBlendShapeWeight(int index) { float w; return weights.TryGetValue(index, out w) ? w : 0f; }

        internal override Component CloneFor(GameObject owner)
        {
            SkinnedMeshRenderer copy = (SkinnedMeshRenderer)base.CloneFor(owner);
            copy.weights = new Dictionary<int, float>(weights);
            return copy;
        }
    }

    public class LineRenderer : Renderer
    {
        Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
        public float startWidth, endWidth;
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { Vector3 p; return positions.TryGetValue(index, out p) ? p : Vector3.zero; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }

        internal override Component CloneFor(GameObject owner)
        {
            LineRenderer copy = (LineRenderer)base.CloneFor(owner);
            copy.positions = new Dictionary<int, Vector3>(positions);
            return copy;
        }
    }

    public enum DepthTextureMode { None = 0, Depth = 1 }

    public class Camera : Behaviour
    {
        const float ScreenWidth = 1920f, ScreenHeight = 1080f;
        public float orthographicSize = 5f;
        public DepthTextureMode depthTextureMode;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        // An orthographic view of a 1920 x 1080 screen: the screen centre is the camera's x and y.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // The camera's rotation and projection mode are ignored here, while Unity's conversion
            // uses both, together with the real screen size.
            float unit = 2f * orthographicSize / ScreenHeight;
            Vector3 cam = transform.position;
            return new Vector3(cam.x + (position.x - ScreenWidth / 2f) * unit, cam.y + (position.y - ScreenHeight / 2f) * unit, cam.z + position.z);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class SpringJoint2D : Joint2D { }

    public class Collider : Component { }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public Vector2 relativeVelocity;
    }
}
