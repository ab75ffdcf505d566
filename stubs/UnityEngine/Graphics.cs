// Stand-in for Unity's engine (Unity does not run here): Camera, renderers, sprites, Animator and AudioSource.
// Nothing is drawn or played: the host prints what they hold.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Screen units are world units.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public float aspect = 16f / 9f;

        /// <summary>
        /// The scene's first camera.
        /// </summary>
        public static Camera main
        {
            get { return Engine.ActiveObjects().SelectMany(go => go.components.OfType<Camera>()).FirstOrDefault(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    /// <summary>
    /// Placeholder art: a name and a size.
    /// </summary>
    public sealed class Sprite : Object
    {
        public readonly Vector2 size;

        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            this.size = size;
        }
    }

    public class Renderer : Component
    {
        public Bounds bounds
        {
            get { return new Bounds(transform.position, Size); }
        }

        internal virtual Vector3 Size
        {
            get { return Vector3.zero; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        internal override Vector3 Size
        {
            get { return sprite == null ? Vector3.zero : (Vector3)sprite.size; }
        }
    }

    /// <summary>
    /// Records the state it plays; the host can attach an event: after some seconds of unscaled time in a state,
    /// a method is called on every behaviour of the object.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        private readonly List<(string state, float time, string method)> events = new List<(string, float, string)>();
        private float elapsed;

        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
            elapsed = 0;
        }

        public void AddEvent(string stateName, float time, string method)
        {
            events.Add((stateName, time, method));
        }

        internal void Tick(float deltaTime)
        {
            float before = elapsed;
            elapsed += deltaTime;
            foreach ((string stateName, float time, string method) in events.ToList())
            {
                if (stateName == state && before < time - 1e-4f && elapsed >= time - 1e-4f)
                {
                    foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        Engine.Call(behaviour, method);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Play prints the sound's object name.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("♪ " + name);
        }

        public void Stop()
        {
        }
    }
}
