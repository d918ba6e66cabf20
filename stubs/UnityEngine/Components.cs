// Stand-in for the Unity engine's cameras, screen, rendering, sound and animation, which are not rebuilt here:
// they keep what src/ sets and give what it reads, and nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5.0f;

        /// <summary>
        /// The scene's first camera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.m_objects)
                {
                    if (go.camera != null) return go.camera;
                }
                return null;
            }
        }

        /// <summary>
        /// An orthographic projection from the camera's position onto the screen's pixels, y up.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / (2.0f * orthographicSize);
            Vector3 offset = position - transform.position;
            return new Vector3(Screen.width / 2.0f + offset.x * pixelsPerUnit, Screen.height / 2.0f + offset.y * pixelsPerUnit, offset.z);
        }
    }

    public static class Screen
    {
        public const int width = 960;
        public const int height = 640;
        public static bool showCursor = true;
        public static bool lockCursor;
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
    }

    /// <summary>
    /// A blank placeholder for the missing art.
    /// </summary>
    public class Texture : Object
    {
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>
    /// Nothing is drawn: it keeps what it was last given.
    /// </summary>
    public static class Graphics
    {
        public static Rect m_lastScreenRect;
        public static Texture m_lastTexture;

        public static void DrawTexture(Rect screenRect, Texture texture)
        {
            m_lastScreenRect = screenRect;
            m_lastTexture = texture;
        }
    }

    /// <summary>
    /// A blank placeholder clip.
    /// </summary>
    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public int layer;
        public float speed = 1.0f;
        public float weight;
        public bool enabled;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] => m_states.TryGetValue(name, out AnimationState state) ? state : null;

        public void AddClip(AnimationClip clip, string newName)
        {
            m_states[newName] = new AnimationState();
        }

        public bool Play(string animation)
        {
            m_states[animation].enabled = true;
            return true;
        }
    }

    public class TextMesh : Component
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// Silent: Play only marks it playing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}
