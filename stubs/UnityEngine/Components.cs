// A stand-in for the Unity engine (not Unity's code): camera, sound, animation, sprites and UI, as plain
// records; nothing is drawn or heard.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>An orthographic view of an 800x600-pixel screen at 100 pixels a unit, centred on the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (screen.x - 400) / 100, c.y + (screen.y - 300) / 100, c.z + screen.z);
        }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>What the last Play asked for: the clip, the layer and the normalized time.</summary>
        public string clip;
        public int layer;
        public float normalizedTime;

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            clip = stateName;
            this.layer = layer;
            this.normalizedTime = normalizedTime;
        }
    }

    /// <summary>Art is blank.</summary>
    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }
}
