// Stand-in for the Unity engine: renderers, text, colliders, art and sound.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Collider2D : Component
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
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

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        private bool playing;
        private float playedAt;

        public bool isPlaying => playing && (loop || Engine.time < playedAt + clip.length);

        public void Play()
        {
            // Plays no audio: it only logs the clip's name and notes the start time, where Unity
            // plays the clip.
            playing = true;
            playedAt = Engine.time;
            Debug.Log("Sound: " + clip.name);
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
