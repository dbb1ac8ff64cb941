/*
 * Data holder for a secret's position, rotation, two alpha bytes and an active flag.
 */
using Microsoft.Xna.Framework;

namespace Prova
{
    class secret
    {
        public Vector2 position = Vector2.Zero;
        public bool active = true;
        public float rotation = 0;
        public byte alpha = 255;
        public byte alpha2 = 128;
    }
}
