// Stand-in for Unity's standard-assets vignette image effect: holds its intensity, draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : Component
    {
        public float intensity;
    }
}
