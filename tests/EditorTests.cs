using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Xunit;
using Keys = Microsoft.Xna.Framework.Input.Keys;

public class EditorTests
{
    /// <summary>
    /// Menu entry 2 opens the editor; the flag is checked here so every later key goes to editor
    /// tools, not play.
    /// </summary>
    internal static play Editor()
    {
        play p = new play();
        p.Choose(2);
        Assert.True(p.Get<bool>("editor"));
        return p;
    }

    // Puts the cross at (x, y), waits as a person would between presses, then presses the keys for a frame.
    internal static void At(play p, float x, float y, params Keys[] keys)
    {
        p.Set("pgposition", new Vector2(x, y));
        p.Frames(62);
        p.Frames(1, keys);
    }

    // Presses the key that opens a file dialog and picks 'file' in it.
    static void Pick(play p, Keys key, string dialog, string file)
    {
        FileDialog chooser = p.Get<FileDialog>(dialog);
        BindingFlags mine = BindingFlags.NonPublic | BindingFlags.Instance;
        chooser.InitialDirectory = Path.GetDirectoryName(file);
        // The key's frame opens the dialog modally, so the file name is typed and the button
        // clicked from inside it by Dialogs, through FileDialog's non-public fields.
        play.Dialogs(() => p.Frames(1, key), form =>
        {
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", mine).GetValue(chooser)).Text = file;
            ((Button)typeof(FileDialog).GetField("openSaveButton", mine).GetValue(chooser)).PerformClick();
        });
    }

    // A mini planet, a wind area (the first Space marks its corner), an obstacle and a secret.
    static void Tools(play p)
    {
        p.Frames(1, Keys.F2);
        At(p, 300, 300, Keys.Space);
        // The wind area takes two presses, corner first; 400/400 to 600/500 saves as size 200/100.
        p.Frames(1, Keys.F3);
        At(p, 400, 400, Keys.Space);
        At(p, 600, 500, Keys.Space);
        p.Frames(1, Keys.F5);
        At(p, 800, 100, Keys.Space);
        p.Frames(1, Keys.C);
        At(p, 900, 100, Keys.Space);
    }

    [Fact]
    public void Every_tool_places_its_object_and_F12_F10_F11_give_back_the_same_level()
    {
        play p = Editor();
        p.Frames(1, Keys.F1);
        p.Frames(5, Keys.S);
        // These two planets are the ones F8 and F9 later put the start and end on.
        At(p, 1000, 0, Keys.Space);
        At(p, 2000, 0, Keys.Space);
        p.Frames(31);
        // The type set here is the one the planet placed at 1600/600 carries into the save, the 7
        // in its parameter line.
        p.Frames(1, Keys.OemMinus);
        Assert.Equal(7, p.Get<int>("planettype"));
        play.Dialogs(() => At(p, 1100, 100, Keys.O), form => { });
        p.Frames(40, Keys.P);
        At(p, 1600, 600, Keys.Space);
        Tools(p);
        // The animation is picked by full path but saved relative, with backslashes, as the [anim]
        // assertion expects.
        Pick(p, Keys.F4, "open", Path.GetFullPath("content/graphics/anim/anim.png"));
        At(p, 700, 100, Keys.Space);
        p.Frames(1, Keys.V);
        At(p, 950, 100, Keys.Space);
        p.Frames(1, Keys.F8);
        // The cross only has to be on the planet: 1010/10 saves as the planet's own position,
        // 1000/0.
        At(p, 1010, 10, Keys.Space);
        p.Frames(1, Keys.F9);
        At(p, 2010, 10, Keys.Space);
        At(p, 0, 0, Keys.X);
        At(p, 20, 20, Keys.Space);
        string file = Path.GetFullPath("editor.txt");
        // With no old file, the save dialog has nothing to confirm and the read below sees only
        // this save.
        File.Delete(file);
        Pick(p, Keys.F12, "save", file);
        string level = File.ReadAllText(file);
        // Saved levels use "\n" line ends and "/" between a vector's parts.
        Assert.Contains("[planet]\n1000/0\ntrue\n256\n-1/1.5/0/0/1\n1000/0\n", level);
        Assert.Contains("[planet]\n1600/600\ntrue\n256\n1/1/7/10/-1\n1600/600\n", level);
        Assert.Contains("[mini]\n300/300\n", level);
        Assert.Contains("[wind]\n1\n400/400\n200/100\n", level);
        Assert.Contains("[anim]\ncontent\\graphics\\anim\\anim.png\n700/100\n", level);
        Assert.Contains("[obstacle]\n0\n800/100\n0/0/0\n", level);
        Assert.Contains("[secret]\n900/100\n", level);
        Assert.Contains("[plc]\n950/100\n", level);
        Assert.Contains("[startposition]\n1000/0\n[endposition]\n2000/0\n", level);
        Assert.Contains("[checkpoint]\n0/0\n", level);
        // Reset asks to save first; Dialogs answers No, so the file stays as saved and one planet
        // is left.
        Assert.Equal(new[] { "Would you save your level before reset?" }, play.Dialogs(() => p.Frames(1, Keys.F10), form => { }));
        Assert.Single(p.Get<Prova.planetsobj[]>("planets"));
        Pick(p, Keys.F11, "open", file);
        // Loading the file and saving again must give the same text, proving save and load agree.
        Assert.Equal(level, p.Saved());
        p.Frames(1, Keys.F);
        Assert.False(p.Get<bool>("editor"));
        p.Frames(60);
        p.Frames(1, Keys.E);
        Assert.True(p.Get<bool>("editor"));
    }

    [Fact]
    public void The_eraser_removes_the_object_of_the_chosen_kind_under_the_cross()
    {
        play p = Editor();
        p.Frames(1, Keys.F1);
        At(p, 1000, 0, Keys.Space);
        Tools(p);
        p.Frames(1, Keys.F6);
        // One cross per kind, in the order OemPlus steps through them; null moves past a kind
        // without erasing.
        float[][] under = { new float[] { 1010, 10 }, new float[] { 305, 305 }, new float[] { 450, 450 }, null, new float[] { 805, 105 }, new float[] { 905, 105 } };
        foreach (float[] cross in under)
        {
            if (cross != null) At(p, cross[0], cross[1], Keys.Space);
            // The same 31 idle frames come before each OemPlus press as before the type keys in
            // the other tests.
            p.Frames(31);
            p.Frames(1, Keys.OemPlus);
        }
        Assert.Single(p.Get<Prova.planetsobj[]>("planets"));
        Assert.Empty(p.Get<Prova.pianetini[]>("stars"));
        Assert.Empty(p.Get<Prova.windobj[]>("wind"));
        Assert.Single(p.Get<Prova.obstacle[]>("obstacles"));
        Assert.Empty(p.Get<Prova.secret[]>("segreti"));
    }

    [Fact]
    public void A_rotating_obstacle_keeps_its_parameters_through_save_and_load()
    {
        play p = Editor();
        string file = Path.GetFullPath("rotating.txt");
        // An obstacle of kind 1 with its parameter line and image is added after the whole
        // template level.
        File.WriteAllText(file, File.ReadAllText("content/levels/null.txt") + "[obstacle]\n1\n100/100\n0/100/2/32/1\ncontent/graphics/OT/planspunt.png\n");
        p.Call("loadlevel", file);
        string level = p.Saved();
        Assert.Contains("[obstacle]\n1\n100/100\n0/100/2/32/1\n", level);
        // A second load of its own save must change nothing.
        File.WriteAllText(file, level);
        p.Call("loadlevel", file);
        Assert.Equal(level, p.Saved());
    }

    [Fact]
    public void A_level_without_events_loads_as_it_is()
    {
        play p = Editor();
        string file = Path.GetFullPath("noevents.txt");
        string level = File.ReadAllText("content/levels/null.txt");
        // The file ends before [event], and its first planet moves to 500/0 so the check below
        // tells this file from the level already loaded.
        File.WriteAllText(file, level.Substring(0, level.IndexOf("[event]")).Replace("[planet]\n0/0", "[planet]\n500/0"));
        // An empty list means no message box was raised while loading.
        Assert.Empty(play.Dialogs(() => p.Call("loadlevel", file), form => { }));
        Assert.Equal(new Vector2(500, 0), p.Get<Prova.planetsobj[]>("planets")[0].position);
    }

    [Fact]
    public void An_animation_picked_outside_the_anim_folder_is_placed()
    {
        play p = Editor();
        Directory.CreateDirectory("outside");
        // Overwriting lets the test run again over an earlier copy.
        File.Copy("content/graphics/anim/anim.png", "outside/walker.png", true);
        Pick(p, Keys.F4, "open", Path.GetFullPath("outside/walker.png"));
        At(p, 700, 100, Keys.Space);
        Assert.Single(p.Get<Prova.animobj[]>("anim"));
    }

    [Fact]
    public void A_planet_too_near_another_is_refused()
    {
        play p = Editor();
        p.Frames(1, Keys.F1);
        Assert.Equal(new[] { "Cannot create new planet" }, play.Dialogs(() => At(p, 200, 100, Keys.Space), form => { }));
        Assert.Single(p.Get<Prova.planetsobj[]>("planets"));
    }

    [Fact]
    public void Start_end_and_checkpoint_only_go_on_planets_of_type_0()
    {
        play p = Editor();
        p.Frames(1, Keys.F1);
        p.Frames(31);
        // The planet type is moved off 0 before this planet is placed.
        p.Frames(1, Keys.OemPlus);
        At(p, 1000, 0, Keys.Space);
        p.Frames(1, Keys.F8);
        Assert.Equal(new[] { "Planet type must be 0" }, play.Dialogs(() => At(p, 1010, 10, Keys.Space), form => { }));
        // A refused start leaves startposition at zero.
        Assert.Equal(Vector2.Zero, p.Get<Vector2>("startposition"));
    }
}
