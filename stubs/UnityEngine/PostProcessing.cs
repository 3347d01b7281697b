// Stand-in for the Post Processing package, not the package: a profile of effect settings, with no rendering.
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public class FloatParameter
    {
        /// <summary>
        /// The package's parameters also carry an overrideState flag, which this stub leaves out.
        /// </summary>
        public float value;
    }

    public class PostProcessEffectSettings
    {
    }

    public class DepthOfField : PostProcessEffectSettings
    {
        public FloatParameter focusDistance = new FloatParameter();
    }

    public class Vignette : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    public class PostProcessProfile
    {
        private List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public T AddSettings<T>() where T : PostProcessEffectSettings, new()
        {
            T effect = new T();
            settings.Add(effect);
            return effect;
        }

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = settings.Find(s => s is T) as T;
            return outSetting != null;
        }
    }

    public class PostProcessVolume : Component
    {
        public PostProcessProfile profile = new PostProcessProfile();
    }
}
