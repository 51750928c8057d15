using System;

namespace MMORPGEngine
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für das Spiel.
        /// </summary>
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
