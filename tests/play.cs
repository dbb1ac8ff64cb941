/*
 * Reaches Game1's private fields and methods through reflection. Get, Set and Call take member
 * names as strings, and Frames calls Update and Draw directly. Hold replaces the static held-key
 * set that the game's Keyboard reads. Dialogs hooks Application.Idle only while the given action
 * runs. The assembly attribute keeps tests sequential, because they share the current directory,
 * the save file and the static key set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Prova;
using Keys = Microsoft.Xna.Framework.Input.Keys;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the game's own Game1 as its loop does: Update then Draw each frame, keys held in the stand-in keyboard,
// and the game's modal dialogs answered from Application.Idle, which fires inside them.
class play
{
    const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    public Game1 game;

    public play(bool load = true)
    {
        // Relative paths such as content/save.dat resolve from the test output folder.
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        game = new Game1();
        // StartTests passes false, since Game.Run calls Initialize itself.
        if (load) Call("Initialize");
    }

    /// <summary>
    /// An unknown field name makes GetField return null, so the access throws.
    /// </summary>
    public T Get<T>(string field) { return (T)typeof(Game1).GetField(field, all).GetValue(game); }
    public void Set(string field, object value) { typeof(Game1).GetField(field, all).SetValue(game, value); }
    public object Call(string method, params object[] args) { return typeof(Game1).GetMethod(method, all).Invoke(game, args); }

    public void Frames(int count, params Keys[] keys)
    {
        // The keys stay held only during these frames and are released afterwards.
        Hold(keys);
        for (int i = 0; i < count; i++)
        {
            Call("Update", new GameTime());
            Call("Draw", new GameTime());
        }
        Hold();
    }

    // Leaves the menu as a person would: move the '>' to the entry, then Space.
    public void Choose(int entry)
    {
        // The loop waits up to 1000 frames for the menu (gametype 0), then 20 more frames before
        // moving the selection.
        for (int i = 0; i < 1000 && Get<int>("gametype") != 0; i++) Frames(1);
        Frames(20);
        while (Get<int>("menuselect") != entry) Frames(16, Keys.Right);
        Frames(1, Keys.Space);
        Frames(16);
    }

    public static void Hold(params Keys[] keys)
    {
        // The lock matters because StartTests changes this set from another thread while the game
        // loop runs.
        HashSet<Keys> held = (HashSet<Keys>)typeof(Keyboard).GetField("held", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        lock (held)
        {
            held.Clear();
            held.UnionWith(keys);
        }
    }

    // Answers each modal dialog that opens while 'during' runs; returns the texts of the message boxes shown.
    public static List<string> Dialogs(Action during, Action<Form> answer)
    {
        List<string> shown = new List<string>();
        List<Form> answered = new List<Form>();
        // A hidden dialog leaves the answered list, so if it is shown again it is answered again.
        EventHandler closed = delegate(object form, EventArgs e) { if (!((Form)form).Visible) answered.Remove((Form)form); };
        EventHandler idle = delegate
        {
            foreach (Form form in Application.OpenForms)
            {
                // Each Idle event answers at most one new visible modal form, because of the
                // return below.
                if (!form.Modal || !form.Visible || answered.Contains(form)) continue;
                answered.Add(form);
                form.VisibleChanged -= closed;
                form.VisibleChanged += closed;
                // A form with a msgbox_text field counts as a message box: its text is recorded
                // and it is answered No, while other forms go to answer.
                FieldInfo text = form.GetType().GetField("msgbox_text", all);
                if (text != null)
                {
                    shown.Add((string)text.GetValue(form));
                    form.DialogResult = DialogResult.No;
                }
                else answer(form);
                return;
            }
        };
        Application.Idle += idle;
        try { during(); }
        finally { Application.Idle -= idle; }
        return shown;
    }

    public static void Click(Form form, string button)
    {
        ((Button)form.GetType().GetField(button, all).GetValue(form)).PerformClick();
    }

    public string Saved()
    {
        // savelevel writes to a fresh temporary file, and its text is returned.
        string file = Path.GetTempFileName();
        Call("savelevel", file);
        return File.ReadAllText(file);
    }
}
