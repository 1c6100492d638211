/*
 * Bloom blend choice with fixed values, 0 for Screen, 1 for Add.
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum BloomScreenBlendMode
    {
        Screen = 0,
        Add = 1,
    }
}
