// Stand-in for the Unity engine's physics, navigation, animation and sound classes: Collider,
// BoxCollider, CharacterController, Physics, Ray, RaycastHit, NavMesh, NavMeshHit, NavMeshAgent,
// Animation, AnimationState, AnimationClip, Animator, AudioClip. Nothing is simulated: they keep what
// the game sets; a NavMeshAgent arrives at its destination at once, a raycast hits nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        /// <summary>
        /// Move here shifts the position by the whole motion and always reports no collision.
        /// Unity's CharacterController slides along colliders and sets the flags for sides, above
        /// and below.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            return CollisionFlags.None;
        }
    }

    public enum CollisionFlags
    {
        None = 0,
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        /// <summary>
        /// Raycast ignores the ray, distance and mask and always misses. Unity tests the ray
        /// against the scene's colliders.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask = -1)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public bool hit { get; set; }
    }

    // The whole plane is walkable.
    public static class NavMesh
    {
        /// <summary>
        /// maxDistance and areaMask are ignored: the source point itself always counts as a hit.
        /// Unity looks for the nearest mesh point within maxDistance and returns false when there
        /// is none.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, hit = true };
            return true;
        }
    }

    public enum ObstacleAvoidanceType
    {
        NoObstacleAvoidance = 0,
        LowQualityObstacleAvoidance = 1,
        MedQualityObstacleAvoidance = 2,
        GoodQualityObstacleAvoidance = 3,
        HighQualityObstacleAvoidance = 4,
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 m_destination;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float stoppingDistance { get; set; }
        public int avoidancePriority { get; set; } = 50;
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; }

        public Vector3 destination
        {
            get { return m_destination; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            m_destination = target;
            transform.position = target;
            return true;
        }

        public void ResetPath() { }
        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            return true;
        }
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2,
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4,
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate = 0,
        BasedOnRenderers = 1,
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length { get; set; }
        public bool enabled { get; set; }
        public AnimationClip clip { get; set; }
    }

    // Clips are named; playing one marks it playing, and nothing moves.
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        string m_playing;

        AnimationClip m_clip;
        // A placeholder's animation holds its prefab's clip, blank (length 0).
        public AnimationClip clip
        {
            get
            {
                if (m_clip == null && gameObject != null && gameObject.IsPlaceholder)
                    m_clip = new AnimationClip { name = name };
                return m_clip;
            }
            set { m_clip = value; }
        }
        public AnimationCullingType cullingType { get; set; }
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying { get { return m_playing != null; } }

        /// <summary>
        /// An unknown name creates a new, clipless state here. Unity returns null for a name with
        /// no clip.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!m_states.TryGetValue(name, out AnimationState s))
                    m_states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states.Values).GetEnumerator(); }

        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>
        /// Play here marks any name as playing and returns true. Unity returns false and plays
        /// nothing when no clip has that name.
        /// </summary>
        public bool Play(string animation)
        {
            m_playing = animation;
            this[animation].enabled = true;
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            Play(animation);
            return this[animation];
        }
        public bool IsPlaying(string name) { return m_playing == name; }
        public void Stop() { m_playing = null; }
        public void Stop(string name)
        {
            if (m_playing == name)
                m_playing = null;
        }
        public void AddClip(AnimationClip clip, string newName) { this[newName].clip = clip; }
        public void RemoveClip(AnimationClip clip)
        {
            foreach (var pair in new List<KeyValuePair<string, AnimationState>>(m_states))
                if (pair.Value.clip == clip)
                    m_states.Remove(pair.Key);
        }
        public int GetClipCount() { return m_states.Count; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;

        public void Play(string stateName) { }
        public void SetFloat(string name, float value) { m_parameters[name] = value; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
