/*
 * Starts two games in one process, one hosting and one joining, and steps them a frame at a time
 * until both report being together. It then checks that each side receives the other's position as
 * whole numbers. Finally it runs only the host in real time and expects it to drop the link two to
 * five seconds after the joining game stops running.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework;
using Xunit;

public class NetworkTests
{
    [Fact]
    public void A_host_and_a_joining_game_see_each_other_until_one_goes_silent()
    {
        play host = new play();
        host.game.HostClicked();
        play join = new play();
        join.Set("menuselect", 2);
        join.game.ClientClicked();
        for (int i = 0; i < 100 && !(host.Get<bool>("together") && join.Get<bool>("together")); i++)
        {
            host.Frames(1);
            join.Frames(1);
        }
        Assert.True(host.Get<bool>("together"));
        Assert.True(join.Get<bool>("together"));
        host.Frames(1);
        join.Frames(1);
        Vector2 sent = host.Get<Vector2>("pgposition");
        // Each coordinate of the expected value is rounded, so a sent 100.6 is expected to arrive
        // as 101.
        Assert.Equal(new Vector2(Convert.ToInt32(sent.X), Convert.ToInt32(sent.Y)), join.Get<Vector2>("netpositionomino"));
        sent = join.Get<Vector2>("pgposition");
        host.Frames(1);
        Assert.Equal(new Vector2(Convert.ToInt32(sent.X), Convert.ToInt32(sent.Y)), host.Get<Vector2>("netpositionomino"));
        Stopwatch silence = Stopwatch.StartNew();
        // Frames passes an empty GameTime, so the sleeps are what let the wall-clock seconds
        // measured here pass.
        while (host.Get<bool>("together") && silence.Elapsed.TotalSeconds < 10)
        {
            host.Frames(1);
            Thread.Sleep(20);
        }
        Assert.False(host.Get<bool>("together"));
        Assert.InRange(silence.Elapsed.TotalSeconds, 2, 5);
    }
}
