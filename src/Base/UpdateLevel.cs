/*
 * Four update levels, ordered from None (0) to Must (3).
 */
namespace Base
{
    internal enum UpdateLevel
    {
        None = 0,
        Normal = 1,
        Strong = 2,
        Must = 3,
    }
}
