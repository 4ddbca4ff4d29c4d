/*
 * Two modes with explicit values; Revert is 0, so it is the default value.
 */
namespace CinemaDirector
{
    public enum RevertMode
    {
        Revert = 0x00000000,
        Finalize = 0x00000001,
    }
}
