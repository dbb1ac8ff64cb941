/*
 * Draws each frame by clearing the screen to black and then calling the screen routine that
 * gametype selects: gameplay, alonet or titlescreen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Prova
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1: Microsoft.Xna.Framework.Game
    {
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            // A gametype other than 0, 1 or 2 matches no case, so that frame stays plain black.
            switch (gametype)
            { 
                case 0:
                    gameplay();
                    break;
                case 1:
                    alonet();
                    break;
                case 2:
                    titlescreen();
                    break;
            }

            

            // Runs after the chosen screen has drawn.
            base.Draw(gameTime);
        }
    }
}
