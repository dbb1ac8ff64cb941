using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Prova
{
    class animobj
    {
        public string path;
        public Texture2D sprite;
        public Vector2 position;
        public Vector3 animation;
        public bool animate = true;
        public int updateframe = 1;
        public float rotation = 0;
        public bool wholeimage = false;
        public bool active = true;
    }
}
