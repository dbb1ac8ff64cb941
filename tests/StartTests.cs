/*
 * Runs the real game loop on the test thread. A second thread waits for the menu, then counts
 * updates over one second. It presses Left and then Space through the shared held-key set, which
 * leaves Run on entry 4.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Xunit;
using Keys = Microsoft.Xna.Framework.Input.Keys;

public class StartTests
{
    [Fact]
    public void The_loop_fades_the_title_into_the_menu_and_Quit_ends_it()
    {
        play p = new play(false);
        int updates = 0;
        Thread person = new Thread(delegate()
        {
            Stopwatch wait = Stopwatch.StartNew();
            while (p.Get<int>("gametype") != 0 && wait.Elapsed.TotalSeconds < 20) Thread.Sleep(50);
            int framestep = p.Get<int>("framestep");
            Thread.Sleep(1000);
            updates = p.Get<int>("framestep") - framestep;
            play.Hold(Keys.Left);
            Thread.Sleep(150);
            play.Hold();
            Thread.Sleep(300);
            play.Hold(Keys.Space);
        });
        person.Start();
        p.game.Run();
        // The held set is static, so Space is released here to keep it from reaching later tests.
        play.Hold();
        Assert.Equal(0, p.Get<int>("gametype"));
        Assert.True(p.Get<bool>("mainmenu"));
        Assert.Equal(4, p.Get<int>("menuselect"));
        // About 60 updates are expected in one second, and 50 to 70 are allowed.
        Assert.InRange(updates, 50, 70);
    }
}
