/*
 * Data holder for a smoke particle's position, size, rotation, alpha and a right flag.
 */
using Microsoft.Xna.Framework;

namespace Prova
{
    class smokeobj
    {
        public Vector2 position = Vector2.Zero;
        public float size = 0;
        public float rotation = 0;
        public byte alpha = 255;
        public bool right = false;
    }
}
