// Stand-in for the Unity engine: physics, sound, particles, animation and drawing. They give no output
// here, but keep the state that the game sets; Gizmos prints what it would draw.
using System;

namespace UnityEngine
{
    // Each collider is a sphere of its radius, and every one is a trigger.
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }

    public class SphereCollider : Collider { }

    /// <summary>
    /// Moves its transform; the floor is y = 0, and a move that ends on it is grounded.
    /// </summary>
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }
        //-------------------------------------------------------
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play(bool withChildren = true) { isPlaying = true; }
        public void Stop(bool withChildren = true) { isPlaying = false; }
    }

    public enum PlayMode { StopSameLayer, StopAll }

    public class Animation : Behaviour
    {
        public string clipName { get; private set; }
        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            clipName = animation;
        }
    }

    public class Sprite : Object { }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius)
        {
            Console.WriteLine("Gizmos.DrawSphere: center " + center + ", radius " + radius + ", " + color);
        }
    }
}
