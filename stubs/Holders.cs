// Stand-in for Unity's art, sound and rendering types: plain holders that draw and play nothing.
namespace UnityEngine
{
    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class TrailRenderer : Component
    {
        public Material[] materials = new Material[0];
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animation : Component
    {
        /// <summary>
        /// Does nothing here, while Unity blends to the named animation over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public float startLifetime;
    }

    /// <summary>Plays nothing, so it is never busy.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;

        public bool isPlaying
        {
            get { return false; }
        }

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class AudioListener : Component
    {
    }

    public static class Gizmos
    {
        public static Color color;
    }
}
