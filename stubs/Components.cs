// Stand-in for the Unity engine: bodies, box colliders, sound, animation clips and renderers. There
// is no sound device and nothing is drawn, so playing a clip prints "sound NAME".
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
        public bool isKinematic;
        public float gravityScale = 1f;

        /// <summary>Gravity pulls only non-kinematic bodies; every body moves by its velocity.</summary>
        internal void Step(float dt)
        {
            if (!isKinematic)
                linearVelocity.y -= 9.81f * gravityScale * dt;
            transform.position += new Vector3(linearVelocity.x, linearVelocity.y, 0) * dt;
        }
    }

    /// <summary>A box of the given size around the object's position.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class Collision2D { }

    /// <summary>A named placeholder: it holds no sound.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        public void PlayOneShot(AudioClip clip) => PlayClipAtPoint(clip, transform.position);

        public void Play()
        {
            isPlaying = true;
            PlayClipAtPoint(clip, transform.position);
        }

        public void Stop() => isPlaying = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound " + clip.name);
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }
}
