/*
 * Numeric codes for three ways a background can be filled.
 */
namespace SbdDataLib
{
    public enum ENM_BACKGROUND_TYPE : int
    {
        enFillColor = 1,
        enFillImage = 2,
        enFillGradient = 3,
    }
}
