namespace welsalor
{
    class Slayer
    {
    }
}
