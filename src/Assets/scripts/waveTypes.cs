/*
 * Wave shapes, checked by wall against its destructible list.
 */
namespace Assets.scripts
{
    public enum waveTypes
    {
        Square,
        X,
        Circle,
        Triangle
    }
}
