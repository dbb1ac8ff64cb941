using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Microsoft.Xna.Framework;
using Xunit;
using Keys = Microsoft.Xna.Framework.Input.Keys;

// Alonet against the level server's stand-in on this machine (levelserver.example is 127.0.0.1 in /etc/hosts).
public class AlonetTests
{
    static string server = Path.GetFullPath("server");

    static HttpListener Serve()
    {
        if (Directory.Exists(server)) Directory.Delete(server, true);
        Directory.CreateDirectory(server);
        foreach (string file in Directory.GetFiles("alonet")) File.Copy(file, Path.Combine(server, Path.GetFileName(file)));
        foreach (string file in Directory.GetFiles("content/levels/alonet")) File.Delete(file);
        return levelserver.server.Start(server);
    }

    [Fact]
    public void Alonet_downloads_the_server_levels_plays_one_and_the_end_loads_another()
    {
        HttpListener listener = Serve();
        try
        {
            play p = new play();
            p.Choose(3);
            Assert.Equal(File.ReadAllText(Path.Combine(server, "1.txt")), File.ReadAllText("content/levels/alonet/1.txt"));
            Assert.Equal(2, Directory.GetFiles("content/levels/alonet").Length);
            Assert.True(p.Get<bool>("alonetactive"));
            Prova.planetsobj[] planets = p.Get<Prova.planetsobj[]>("planets");
            Assert.Equal(2, planets.Length);
            p.Set("gplanet", p.Get<Vector2>("endposition"));
            p.Frames(1);
            Assert.NotSame(planets, p.Get<Prova.planetsobj[]>("planets"));
        }
        finally { listener.Close(); }
    }

    [Fact]
    public void With_the_server_stopped_Alonet_says_so_and_the_game_goes_on()
    {
        play p = new play();
        Assert.Equal(new[] { "Unhandled error" }, play.Dialogs(() => p.Choose(3), form => { }));
        p.Frames(10);
        Assert.False(p.Get<bool>("mainmenu"));
    }

    static play EditorLevel(Vector2 end)
    {
        play p = EditorTests.Editor();
        p.Frames(1, Keys.F1);
        EditorTests.At(p, 1000, 0, Keys.Space);
        EditorTests.At(p, 2000, 0, Keys.Space);
        p.Frames(1, Keys.F8);
        EditorTests.At(p, 1010, 10, Keys.Space);
        p.Frames(1, Keys.F9);
        EditorTests.At(p, end.X + 10, end.Y + 10, Keys.Space);
        return p;
    }

    // Misc's Upload button; returns the messages shown.
    static System.Collections.Generic.List<string> Upload(play p)
    {
        return play.Dialogs(() => { p.Frames(1, Keys.M); p.Frames(1); }, form => play.Click(form, "button1"));
    }

    [Fact]
    public void Upload_sends_the_editor_level_to_the_server_as_its_next_level()
    {
        HttpListener listener = Serve();
        try
        {
            play p = EditorLevel(new Vector2(2000, 0));
            Assert.Empty(Upload(p));
            Stopwatch wait = Stopwatch.StartNew();
            while (File.ReadAllText(Path.Combine(server, "files.txt")).Trim() != "3" && wait.Elapsed.TotalSeconds < 30) Thread.Sleep(100);
            Assert.Equal(File.ReadAllText("temp.txt"), File.ReadAllText(Path.Combine(server, "2.txt")));
            Assert.Contains("[startposition]\n1000/0\n[endposition]\n2000/0\n", File.ReadAllText("temp.txt"));
        }
        finally { listener.Close(); }
    }

    [Fact]
    public void Upload_refuses_a_level_whose_end_is_on_the_start()
    {
        play p = EditorLevel(new Vector2(1000, 0));
        File.Delete("temp.txt");
        Assert.Equal(new[] { "Cannot upload, end position is the same of startposition or checkpoint, or end isn't placed" }, Upload(p));
        Assert.False(File.Exists("temp.txt"));
    }
}
