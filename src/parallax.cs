/*
 * Data holder for a parallax layer's position and its multiplier, which defaults to 0.1.
 */
using Microsoft.Xna.Framework;

namespace Prova
{
    class parallax
    {
        public Vector2 position = Vector2.Zero;
        public float mult = 0.1f;
    }
}
