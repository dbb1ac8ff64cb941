// Stand-in for the XNA Framework 3.1 (Microsoft.Xna.Framework.*): the engine, renderer, audio device and input of Alone.
// No registry serves XNA 3.1. Only the members the game calls, in XNA's own namespaces. It draws nothing and plays
// nothing; its math, content loading, window, game loop and keyboard do their real work.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X, Y;
        public Vector2(float x, float y) { X = x; Y = y; }
        public static Vector2 Zero { get { return new Vector2(0, 0); } }
        public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y)); }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }
        public static Vector2 operator *(Vector2 a, float s) { return new Vector2(a.X * s, a.Y * s); }
        public static bool operator ==(Vector2 a, Vector2 b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Vector2 && this == (Vector2)obj; }
        public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode(); }
        public override string ToString()
        {
            CultureInfo c = CultureInfo.CurrentCulture;
            return "{X:" + X.ToString(c) + " Y:" + Y.ToString(c) + "}";
        }
    }

    public struct Vector3
    {
        public float X, Y, Z;
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        public static Vector3 Zero { get { return new Vector3(0, 0, 0); } }
    }

    public struct Vector4
    {
    }

    public struct Rectangle
    {
        public int X, Y, Width, Height;
        public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
        public bool Intersects(Rectangle r) { return r.X < X + Width && X < r.X + r.Width && r.Y < Y + Height && Y < r.Y + r.Height; }
    }

    public static class MathHelper
    {
        public static float ToRadians(float degrees) { return degrees * (float)(Math.PI / 180.0); }
        public static float ToDegrees(float radians) { return radians * (float)(180.0 / Math.PI); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public class Curve
    {
    }

    public enum PlayerIndex { One }

    /// <summary>
    /// GameTime carries no times here, so Update and Draw learn neither elapsed nor total time,
    /// unlike XNA, where it holds both.
    /// </summary>
    public class GameTime
    {
    }

    public class Game : IDisposable
    {
        internal GraphicsDeviceManager graphicsManager;
        internal Form window;
        Timer pump;
        Stopwatch clock = new Stopwatch();
        long updates;
        bool exiting, ticking;

        public Game() { Content = new ContentManager(); }
        public ContentManager Content { get; private set; }
        public GraphicsDevice GraphicsDevice { get { return graphicsManager.GraphicsDevice; } }

        // Opens the window, loads the content, then runs 60 Updates a second and a Draw after them from Application.Idle,
        // which goes on firing inside the game's modal dialogs, as XNA's loop did.
        public void Run()
        {
            window = new Form();
            window.Text = "Alone";
            window.ClientSize = new System.Drawing.Size(graphicsManager.PreferredBackBufferWidth, graphicsManager.PreferredBackBufferHeight);
            window.KeyDown += delegate(object s, KeyEventArgs e) { Keyboard.Press(e.KeyCode, true); };
            window.KeyUp += delegate(object s, KeyEventArgs e) { Keyboard.Press(e.KeyCode, false); };
            window.Deactivate += delegate { Keyboard.Clear(); };
            graphicsManager.ApplyFullScreen();
            Initialize();
            pump = new Timer(); // its messages keep Application.Idle coming
            pump.Interval = 5;
            pump.Tick += delegate { };
            pump.Start();
            clock.Start();
            Application.Idle += Tick;
            if (!exiting) Application.Run(window);
            Application.Idle -= Tick;
            pump.Stop();
            UnloadContent();
        }

        // A Tick inside another runs in a modal dialog that the game opened: the dialog has the keyboard now.
        void Tick(object sender, EventArgs e)
        {
            if (ticking) Keyboard.Clear();
            bool outer = !ticking;
            ticking = true;
            try { Step(); }
            finally { if (outer) ticking = false; }
        }

        void Step()
        {
            long due = clock.ElapsedMilliseconds * 60 / 1000;
            if (due > updates + 10) updates = due - 10;
            bool updated = false;
            while (updates < due && !exiting)
            {
                updates++;
                updated = true;
                Update(new GameTime());
            }
            if (updated && !exiting) Draw(new GameTime());
        }

        public void Exit()
        {
            exiting = true;
            if (window != null) window.Close();
        }

        protected virtual void Initialize() { LoadContent(); }
        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }
        protected virtual void Update(GameTime gameTime) { }
        protected virtual void Draw(GameTime gameTime) { }

        public void Dispose()
        {
            if (window != null) window.Dispose();
        }
    }

    public class GraphicsDeviceManager
    {
        Game game;
        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            game.graphicsManager = this;
            GraphicsDevice = new GraphicsDevice();
        }
        public GraphicsDevice GraphicsDevice { get; private set; }
        public bool PreferMultiSampling { get; set; }
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool IsFullScreen { get; private set; }

        public void ToggleFullScreen()
        {
            IsFullScreen = !IsFullScreen;
            ApplyFullScreen();
        }

        /// <summary>
        /// Full screen is only a borderless, maximized window. Unlike XNA, the display mode and
        /// back buffer size are never changed.
        /// </summary>
        internal void ApplyFullScreen()
        {
            if (game.window == null) return;
            game.window.FormBorderStyle = IsFullScreen ? FormBorderStyle.None : FormBorderStyle.Sizable;
            game.window.WindowState = IsFullScreen ? FormWindowState.Maximized : FormWindowState.Normal;
        }
    }
}

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }

    // Loads RootDirectory/name with any extension from the game's folder; '\' is a separator and the root folder's case is ignored.
    public class ContentManager
    {
        public string RootDirectory { get; set; }

        /// <summary>
        /// Each call reads the file again and returns a new object, unlike XNA, which caches assets
        /// by name and returns the same instance. The file need not be compiled content, since any
        /// extension matches.
        /// </summary>
        public T Load<T>(string assetName)
        {
            string name = Path.Combine(RootDirectory, assetName.Replace('\\', '/'));
            string folder = Path.GetDirectoryName(name);
            string root = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string dir in Directory.GetDirectories(root))
            {
                if (string.Equals(Path.GetFileName(dir), RootDirectory, StringComparison.OrdinalIgnoreCase))
                {
                    folder = Path.Combine(dir, folder.Substring(RootDirectory.Length).TrimStart('/'));
                }
            }
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(name) + ".*") : new string[0];
            if (files.Length == 0) throw new ContentLoadException("File not found: " + name);
            // A texture gets only the image's width and height, and a font or an effect is an
            // empty object. Any type an Effect cannot be cast to throws InvalidCastException,
            // whereas XNA reads the asset's own data.
            if (typeof(T) == typeof(Texture2D)) return (T)(object)new Texture2D(files[0]);
            if (typeof(T) == typeof(SpriteFont)) return (T)(object)new SpriteFont();
            return (T)(object)new Effect();
        }
    }
}

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        public byte R, G, B, A;
        public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }
        public Color(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
    }

    public enum SurfaceFormat { Color, Rgba32 }
    public enum SpriteBlendMode { AlphaBlend }
    public enum SpriteSortMode { Deferred }
    public enum SaveStateMode { None, SaveState }
    public enum SpriteEffects { None, FlipHorizontally }

    public class GraphicsDevice
    {
        public void Clear(Color color) { }
        public void SetRenderTarget(int index, RenderTarget2D target) { }
    }

    public class Texture2D
    {
        public int Width, Height;
        internal Texture2D() { }
        internal Texture2D(string file)
        {
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(file))
            {
                Width = image.Width;
                Height = image.Height;
            }
        }

        /// <summary>
        /// Only the width and height are read from the image; XNA loads the pixels as well.
        /// </summary>
        public static Texture2D FromFile(GraphicsDevice device, string file)
        {
            file = file.Replace('\\', '/');
            if (!File.Exists(file)) throw new FileNotFoundException("File not found", file);
            return new Texture2D(file);
        }
    }

    public class ResolveTexture2D : Texture2D
    {
        /// <summary>
        /// Width and height stay 0 here, unlike XNA, where the texture has the size given.
        /// </summary>
        public ResolveTexture2D(GraphicsDevice device, int width, int height, int levels, SurfaceFormat format) { }
    }

    public class RenderTarget2D
    {
        public RenderTarget2D(GraphicsDevice device, int width, int height, int levels, SurfaceFormat format) { }
        /// <summary>
        /// Each call returns a new 0 by 0 texture, unlike XNA, which gives the target's rendered
        /// contents at the target's size.
        /// </summary>
        public Texture2D GetTexture() { return new Texture2D(); }
    }

    public class TextureCreationParameters
    {
        public Color ColorKey;
        public SurfaceFormat Format;
    }

    public class SpriteFont
    {
        /// <summary>
        /// A fixed 8 by 16 pixels per character, with the font's glyphs and any line breaks
        /// ignored, unlike XNA, which measures each glyph and line.
        /// </summary>
        public Vector2 MeasureString(string text) { return new Vector2(8 * text.Length, 16); }
    }

    public class SpriteBatch
    {
        public SpriteBatch(GraphicsDevice device) { }
        public void Begin() { }
        public void Begin(SpriteBlendMode blend) { }
        public void Begin(SpriteBlendMode blend, SpriteSortMode sort, SaveStateMode state) { }
        public void Draw(Texture2D texture, Vector2 position, Color color) { }
        public void Draw(Texture2D texture, Rectangle destination, Color color) { }
        public void Draw(Texture2D texture, Vector2 position, Rectangle? source, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float depth) { }
        public void Draw(Texture2D texture, Vector2 position, Rectangle? source, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float depth) { }
        public void DrawString(SpriteFont font, string text, Vector2 position, Color color) { }
        public void End() { }
    }

    public class EffectParameter
    {
        public void SetValue(float value) { }
        public void SetValue(int value) { }
    }

    public class EffectPass
    {
        public void Begin() { }
        public void End() { }
    }

    public class EffectPassCollection
    {
        public EffectPass this[int index] { get { return new EffectPass(); } }
    }

    public class EffectTechnique
    {
        public EffectPassCollection Passes = new EffectPassCollection();
    }

    public class EffectParameterCollection
    {
        /// <summary>
        /// Any name, defined or not, gives a new parameter whose SetValue does nothing, unlike XNA,
        /// which gives null for a name the effect does not define.
        /// </summary>
        public EffectParameter this[string name] { get { return new EffectParameter(); } }
    }

    public class Effect
    {
        public EffectTechnique CurrentTechnique = new EffectTechnique();
        public EffectParameterCollection Parameters = new EffectParameterCollection();
        public void Begin() { }
        public void End() { }
    }
}

namespace Microsoft.Xna.Framework.Input
{
    public enum Keys
    {
        Back = 8, Enter = 13, Escape = 27, Space = 32, PageUp = 33, PageDown = 34, Home = 36,
        Left = 37, Up = 38, Right = 39, Down = 40, Delete = 46,
        A = 65, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        NumPad1 = 97, NumPad3 = 99, NumPad7 = 103, NumPad9 = 105,
        F1 = 112, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift = 160, LeftControl = 162, OemPlus = 187, OemMinus = 189
    }

    public enum ButtonState { Released, Pressed }

    // The keys held in the game window; XNA's Keys values are the Windows key codes.
    public static class Keyboard
    {
        static readonly HashSet<Keys> held = new HashSet<Keys>();

        public static KeyboardState GetState()
        {
            lock (held) return new KeyboardState(new List<Keys>(held));
        }

        internal static void Press(System.Windows.Forms.Keys code, bool down)
        {
            Keys key = (Keys)(int)code;
            // Windows Forms reports either Shift key as ShiftKey and either Control key as
            // ControlKey. So the right-hand keys also show up as LeftShift and LeftControl, unlike
            // XNA, which tells left from right.
            if (code == System.Windows.Forms.Keys.ShiftKey) key = Keys.LeftShift;
            if (code == System.Windows.Forms.Keys.ControlKey) key = Keys.LeftControl;
            lock (held)
            {
                if (down) held.Add(key); else held.Remove(key);
            }
        }

        internal static void Clear()
        {
            lock (held) held.Clear();
        }
    }

    public struct KeyboardState
    {
        List<Keys> pressed;
        internal KeyboardState(List<Keys> pressed) { this.pressed = pressed; }
        public bool IsKeyDown(Keys key) { return pressed != null && pressed.Contains(key); }
    }

    public struct MouseState
    {
    }

    public static class Mouse
    {
        public static MouseState GetState() { return new MouseState(); }
    }

    public struct GamePadButtons
    {
        public ButtonState Back { get { return ButtonState.Released; } }
    }

    public struct GamePadState
    {
        public GamePadButtons Buttons { get { return new GamePadButtons(); } }
    }

    public static class GamePad
    {
        /// <summary>
        /// Always the same empty state with Back released, unlike XNA, which reads a connected
        /// controller.
        /// </summary>
        public static GamePadState GetState(PlayerIndex index) { return new GamePadState(); }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions { Immediate }

    public class AudioEngine
    {
        /// <summary>
        /// The settings file is never opened, so a missing one raises nothing, unlike XNA, which
        /// loads it and throws if it cannot.
        /// </summary>
        public AudioEngine(string settingsFile) { }
        public AudioCategory GetCategory(string name) { return new AudioCategory(); }
        public void Update() { }
    }

    public struct AudioCategory
    {
        public void SetVolume(float volume) { }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine engine, string file) { }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine engine, string file) { }
        public Cue GetCue(string name) { return new Cue(); }
    }

    public class Cue
    {
        public void Play() { }
        public void Stop(AudioStopOptions options) { }
    }

    public class AudioListener
    {
        public Vector3 Position;
    }

    public class AudioEmitter
    {
        public Vector3 Position;
    }
}

// The game names these namespaces and uses nothing in them; a namespace from another assembly needs a type to exist.
namespace Microsoft.Xna.Framework.GamerServices { class none { } }
namespace Microsoft.Xna.Framework.Storage { class none { } }
namespace Microsoft.Xna.Framework.Media { class none { } }
