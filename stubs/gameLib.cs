// Replacement for gameLib, a helper library of the game's author that is not to be had: the rectangle test the game calls
// and the namespaces it names.
namespace gameLib
{
    public static class gmLib
    {
        // True when the rectangle (x1, y1, w1, h1) overlaps (x2, y2, w2, h2).
        public static bool reccoll(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2)
        {
            return x1 < x2 + w2 && x2 < x1 + w1 && y1 < y2 + h2 && y2 < y1 + h1;
        }
    }
}

// Named by the game, nothing in them is used; a namespace from another assembly needs a type to exist.
namespace gameLib.BrushLib { class none { } }
namespace gameLib.LightLib { class none { } }
