/*
 * HDR bloom setting with fixed values: Auto 0, On 1, Off 2.
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum HDRBloomMode
    {
        Auto = 0,
        On = 1,
        Off = 2,
    }
}
