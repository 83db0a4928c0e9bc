namespace LandaNor
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (GameHunting game = new GameHunting())
            {
                game.Run();
            }
        }
    }
#endif
}
