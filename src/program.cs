/*
 * Entry point that shows a splash form, then runs the game, first entering host or join mode if
 * the first argument asks for it.
 */
using System;


namespace Prova
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Run blocks until the splash form closes, so the game is created only after it.
            System.Windows.Forms.Application.Run(new splash());
            using (Game1 game = new Game1())
            {
                if (args.Length > 0 && args[0] == "host") game.HostClicked();
                if (args.Length > 0 && args[0] == "join") game.ClientClicked();
                game.Run();
            }
        }
    }
}
