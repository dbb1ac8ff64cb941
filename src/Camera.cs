/*
 * Keeps a camera offset that callers set or shift, and maps world positions to screen positions
 * relative to that offset.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Prova
{
    class Camera2D
    {
        private Vector2 _position;

        public Camera2D()
        {
            _position = new Vector2(0, 0);
        }

        public Camera2D(Vector2 p_position)
        {
            _position = p_position;
        }

        public void move(Vector2 p_moveVector)
        {
            _position += p_moveVector;
        }

        public void pos(Vector2 p_position)
        {
            _position = p_position;
        }

        /// <summary>
        /// Subtracts before scaling, so the camera position maps to the screen origin: camera
        /// (100,50), sprite (150,70) and zoom 2 give (100,40).
        /// </summary>
        public Vector2 getRenderPos(Vector2 p_spritePosition, float zoom)
        {
            Vector2 relativeSpritePosition = (p_spritePosition - _position) * zoom;
            return relativeSpritePosition;
        }
    }
}
