using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Prova;
using Xunit;
using Keys = Microsoft.Xna.Framework.Input.Keys;

public class DialogTests
{
    static play EditorWithEvent()
    {
        play p = EditorTests.Editor();
        p.Set("pgposition", new Vector2(500, 500));
        play.Dialogs(() => p.Frames(1, Keys.G), form =>
        {
            eventform f = (eventform)form;
            f.numericUpDown1.Value = 3;
            f.textBox2.Text = "hello";
            f.checkBox1.Checked = true;
            play.Click(f, "button1");
        });
        return p;
    }

    [Fact]
    public void G_and_OK_add_an_event_at_the_cross_that_is_saved_and_loaded()
    {
        play p = EditorWithEvent();
        string level = p.Saved();
        Assert.Contains("[event]\n500/500\n3\nhello\n120\ntrue\n256\n0\nfalse\n", level);
        string file = Path.GetFullPath("event.txt");
        File.WriteAllText(file, level);
        p.Call("loadlevel", file);
        Assert.Equal("hello", p.Get<Events[]>("eventi")[1].text);
    }

    [Fact]
    public void T_edits_only_the_event_under_the_cross()
    {
        play p = EditorWithEvent();
        p.Set("pgposition", new Vector2(510, 510));
        decimal type = -1;
        play.Dialogs(() => p.Frames(1, Keys.T), form =>
        {
            eventform f = (eventform)form;
            type = f.numericUpDown1.Value;
            f.textBox2.Text = "changed";
            play.Click(f, "button1");
        });
        Events[] events = p.Get<Events[]>("eventi");
        Assert.Equal(3, type);
        Assert.Equal("changed", events[1].text);
        Assert.Equal(3, events[1].type);
        Assert.Equal("", events[0].text);
    }

    [Fact]
    public void Closing_the_event_form_adds_nothing()
    {
        play p = EditorTests.Editor();
        play.Dialogs(() => p.Frames(1, Keys.G), form => form.Close());
        p.Frames(5);
        Assert.Single(p.Get<Events[]>("eventi"));
    }

    [Fact]
    public void The_show_button_moves_the_cross_to_the_chosen_event_while_the_form_is_open()
    {
        play p = EditorWithEvent();
        Vector2 cross = Vector2.Zero;
        play.Dialogs(() => p.Frames(1, Keys.G), form =>
        {
            ((eventform)form).numericUpDown4.Value = 1;
            play.Click(form, "button2");
            p.Frames(1);
            cross = p.Get<Vector2>("pgposition");
            form.Close();
        });
        Assert.Equal(new Vector2(500, 500), cross);
    }

    [Fact]
    public void N_shows_each_event_in_turn()
    {
        play p = EditorWithEvent();
        List<string> seen = new List<string>();
        play.Dialogs(() => p.Frames(1, Keys.N), form =>
        {
            eventviewer v = (eventviewer)form;
            seen.Add(v.label1.Text + ";" + v.label2.Text + ";" + v.label3.Text + ";" + v.label5.Text);
            form.DialogResult = DialogResult.OK;
        });
        Assert.Equal(new[] { "type: text;active: True;duration: 256;position: {X:-5000 Y:-5000}", "type: timeidle;active: True;duration: 256;position: {X:500 Y:500}" }, seen);
    }

    [Fact]
    public void Misc_shows_the_level_values_applies_a_change_at_once_and_saves_it()
    {
        play p = EditorTests.Editor();
        string file = Path.GetFullPath("misc.txt");
        File.WriteAllText(file, File.ReadAllText("content/levels/null.txt").Replace("[misc]\n0/0/0/0/0\n168/230/29/0\ntrue\nfalse\n", "[misc]\n10/20/30/40/50\n60/70/80/90\nfalse\ntrue\n"));
        p.Call("loadlevel", file);
        Misc misc = p.Get<Misc>("misce");
        Assert.Equal(new decimal[] { 10, 20, 30, 40, 50, 60, 70, 80, 90 }, new[] { misc.SR.Value, misc.SG.Value, misc.SB.Value, misc.Specint.Value, misc.direction.Value, misc.PR.Value, misc.PG.Value, misc.PB.Value, misc.Solint.Value });
        Assert.False(misc.GrassOpt.Checked);
        Assert.True(misc.obscure.Checked);
        byte live = 0;
        play.Dialogs(() => p.Frames(1, Keys.M), form =>
        {
            misc.SR.Value = 200;
            p.Frames(1);
            live = p.Get<byte>("sr");
            form.Close();
        });
        Assert.Equal(200, live);
        Assert.Contains("[misc]\n200/20/30/40/50\n60/70/80/90\nfalse\ntrue\n", p.Saved());
    }
}
