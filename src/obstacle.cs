/*
 * Data holder for an obstacle's texture path, loaded sprite, position and kind, with spare string,
 * int and float arrays.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Prova
{
    class obstacle
    {
        public string path;
        public Texture2D sprite;
        public Vector2 position;
        public int type;
        public string[] temp;
        public int[] tempint;
        public float[] tempfloat;
    }
}
