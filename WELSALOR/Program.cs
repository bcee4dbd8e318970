namespace welsalor
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (WELSALORGame game = new WELSALORGame())
            {
                game.Run();
            }
        }
    }
#endif
}
