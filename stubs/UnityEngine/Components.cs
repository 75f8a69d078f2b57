/*
 * Plain stand-in for the Unity engine: the built-in components the game's scripts use. What a
 * player would see or hear is printed instead: a sound starting or stopping, particles playing
 * and a change of an animator flag each print one line naming the object.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder for a picture, known by its name.
    /// </summary>
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(string name)
        {
            this.name = name;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bool old;
            if (!_flags.TryGetValue(name, out old) || old != value)
            {
                Debug.Log(gameObject.name + ": animator " + name + " = " + value);
            }
            _flags[name] = value;
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Debug.Log(gameObject.name + ": sound plays");
        }

        public void Stop()
        {
            Debug.Log(gameObject.name + ": sound stops");
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Debug.Log(gameObject.name + ": particles play");
        }
    }

    public class Collider2D : Behaviour
    {
    }
}
