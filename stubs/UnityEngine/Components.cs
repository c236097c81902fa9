// Stand-in for the Unity engine's physics, renderer, text, animation, audio and keyboard: sphere
// colliders and raycasts against them, and a printed line for what a player sees or hears.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public class SphereCollider : Component
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public static class Physics
    {
        // The nearest sphere on a layer in the mask, leaving out one that the ray starts inside
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            direction = direction.normalized;
            // Only SphereCollider components are tested here, whereas Unity's raycast tests
            // colliders of every shape.
            foreach (GameObject go in Engine.scene.Where(go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0))
            {
                foreach (SphereCollider sphere in go.components.OfType<SphereCollider>())
                {
                    Vector3 offset = origin - (go.transform.position + go.transform.rotation * sphere.center);
                    float along = Vector3.Dot(offset, direction);
                    float outside = Vector3.Dot(offset, offset) - sphere.radius * sphere.radius;
                    float square = along * along - outside;
                    if (outside > 0 && square >= 0)
                    {
                        float distance = -along - (float)Math.Sqrt(square);
                        if (distance >= 0 && distance <= hitInfo.distance)
                        {
                            hitInfo = new RaycastHit { transform = go.transform, distance = distance };
                        }
                    }
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class Material : Object
    {
        Color current = new Color(1, 1, 1, 1);

        public Color color
        {
            get => current;
            set
            {
                if (!value.Equals(current))
                {
                    Engine.Show(name + " colour " + value);
                }
                current = value;
            }
        }
    }

    public class Renderer : Behaviour
    {
        Material own;

        internal override string shows => "renderer";
        /// <summary>
        /// A renderer here gets a new white material of its own on first use, named after its
        /// object. Unity's renderer.material instead hands out a copy of the renderer's shared
        /// material.
        /// </summary>
        public Material material => own ?? (own = new Material { name = name });
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        string current;

        public string text
        {
            get => current;
            set => current = Engine.Text(this, current, value);
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    /// <summary>
    /// Play only prints the state name here, and no state is entered, unlike Unity's Animator.
    /// </summary>
    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
            Engine.Show(name + " animation " + stateName);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        int endFrame;

        public bool isPlaying => clip != null && Engine.frame < endFrame;

        public void Play()
        {
            if (clip != null)
            {
                endFrame = Engine.frame + Engine.Frames(clip.length);
                Engine.Show("sound " + clip.name + " at " + transform.position);
            }
        }
    }

    public enum KeyCode
    {
        None,
        E,
        Q,
        S,
        W
    }

    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static HashSet<KeyCode> up = new HashSet<KeyCode>();

        // True on the frame the key is let go
        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        // The host's part: a key goes down or up
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
            {
                down.Add(key);
            }
            else if (down.Remove(key))
            {
                up.Add(key);
            }
        }

        internal static void EndFrame()
        {
            up.Clear();
        }

        internal static void Clear()
        {
            down.Clear();
            up.Clear();
        }
    }
}
