// Stand-in for Unity's state-only components and assets (AudioSource, AudioClip, Animator, ParticleSystem,
// SpriteRenderer, Sprite) and the Audio, SceneManagement, Rendering and URP 2D light types that src/ uses.
// They keep what the scripts set, so that the host can show it; nothing is drawn or played. Not Unity's code.
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        /// <summary>
        /// Play only sets the flag, which then stays true until Stop, unlike Unity, where isPlaying
        /// turns false once a clip that does not loop has ended.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        /// <summary>
        /// Any name is stored and true is returned, unlike Unity, which returns false for a name
        /// that is not an exposed parameter of the mixer.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            floats[name] = value;
            return true;
        }
        public bool GetFloat(string name, out float value) => floats.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // The load happens at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeComponent : ScriptableObject
    {
        public bool active { get; set; } = true;
    }

    public class VolumeProfile : ScriptableObject
    {
        readonly List<VolumeComponent> components = new List<VolumeComponent>();
        public T Add<T>() where T : VolumeComponent
        {
            var c = CreateInstance<T>();
            components.Add(c);
            return c;
        }
        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class ChromaticAberration : VolumeComponent { }
    public class FilmGrain : VolumeComponent { }
    public class Bloom : VolumeComponent { }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity { get; set; } = 1;
    }
}
