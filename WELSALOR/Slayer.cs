/*
 * Declares an empty Slayer class in the welsalor namespace.
 */
namespace welsalor
{
    class Slayer
    {
    }
}
