/*
 * Plain data record for an event: position, kind, text, frame range, duration and activity flags,
 * all as public fields.
 */
using Microsoft.Xna.Framework;

namespace Prova
{
    class Events
    {
        public Vector2 position;
        public int type;
        public string text;
        public float distance;
        public int frameend;
        public int framestart;
        public int duration;
        public bool originalactive = false;
        public bool active = false;
        public int whenevnumb;
        public bool canpassev;
    }
}
