// Stand-in for Unity's rendering, audio and 2D physics components. Nothing is drawn or heard: each
// keeps the state the game sets (sprite, text, animator state, what played) so the host can show it.
using System.Collections.Generic;

namespace UnityEngine
{
    // Named placeholder for an art asset.
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    // Named placeholder for a sound asset.
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Animator : Behaviour
    {
        public string state = "";
        public void Play(string stateName) { state = stateName; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public List<string> played = new List<string>();
        internal override void OnCloned() { played = new List<string>(); }
        public void Play() { played.Add(clip?.name); }
        public void Stop() { }
        public void PlayOneShot(AudioClip c) { played.Add(c?.name); }
    }

    public class ParticleSystem : Component
    {
        public int plays;
        public void Play() { plays++; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        // The host's screen is 800 by 480 pixels over the camera's view.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / 480f;
            return transform.position + new Vector3((p.x - 400) * unit, (p.y - 240) * unit, 10);
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector2 a = (Vector2)transform.position + offset, b = (Vector2)other.transform.position + other.offset;
            return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }
}
