/*
 * Data holder for a planet: radius, current and starting position, visibility, motion and rotation
 * state, with no behaviour of its own.
 */
using Microsoft.Xna.Framework;


namespace Prova
{
    class planetsobj
    {
        public int radius;
        public Vector2 position = Vector2.Zero;
        public bool visible = false;
        public int touched = 0;
        public int type = 0;
        public Vector2 originalposition = Vector2.Zero;
        public int num = 0;
        public bool cangodown = true;
        public float vel = 0.5f;
        public int dist = 0;
        /// <summary>
        /// Starts at -1 rather than 0, so by default it does not name the first planet.
        /// </summary>
        public int rotindex = -1;         //planet that should be rotated
        public Vector2 rotpoint = Vector2.Zero;
        public float rotation = 0;
        public int dir = 1;             //direction
        public float specrotation = 0f;  //specific rotation (texture turning)
    }
}
