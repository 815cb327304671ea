// Stand-in for Unity's rendering, animation and audio components and assets: only the state the
// scripts set and read (nothing is drawn or heard). An AudioSource counts as playing for its
// clip's length after Play.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A silent clip lasting lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        float startedAt = -1f;

        /// <summary>
        /// isPlaying is worked out from Time.time alone: a 2-second clip played at time 10 counts
        /// as playing until 12.
        /// </summary>
        public bool isPlaying { get { return clip != null && startedAt >= 0 && Time.time < startedAt + clip.length; } }

        public void Play() { startedAt = Time.time; }
    }

    public class AnimationClip : Object { }

    public class RuntimeAnimatorController : Object { }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly System.Collections.Generic.Dictionary<string, AnimationClip> overrides = new System.Collections.Generic.Dictionary<string, AnimationClip>();

        public AnimationClip this[string name]
        {
            // An unset name gives null here, whereas Unity returns the original clip of that name.
            get { return overrides.TryGetValue(name, out AnimationClip clip) ? clip : null; }
            set { overrides[name] = value; }
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class Material : Object
    {
        readonly System.Collections.Generic.Dictionary<string, float> floats = new System.Collections.Generic.Dictionary<string, float>();
        public Color color = Color.white;

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float value) ? value : 0f; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
