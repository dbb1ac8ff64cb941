/*
 * Declares four plain data holders built on XNA's Vector2, with public fields and no methods, so
 * all reading and updating of their state happens in calling code.
 */
using Microsoft.Xna.Framework;

namespace Prova
{
    class coordobj
    {
        public Vector2 position;
        public int nodes;
        /// <summary>
        /// Both arrays stay null until calling code assigns them, and nothing here ties their
        /// lengths to nodes.
        /// </summary>
        public float[] angle;
        public Vector2[] positionnode;
    }
    class tempo
    {
        public Vector2 position;
        /// <summary>
        /// This field starts at 1, while the other integer fields in the class start at 0.
        /// </summary>
        public int mod=1;
        public int f = 0;
        public int fs = 0;
        public int type = 0;
    }

    class plcobj
    {
        public Vector2 position = Vector2.Zero;
        public int dir = 0;
        public bool simple = true;
    }
    class windobj
    {
        public Vector2 position;
        public Vector2 size;
        public Vector2 animwind;
        public int right = 0;
    }
}
