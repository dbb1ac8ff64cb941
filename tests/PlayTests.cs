/*
 * Plays whole levels through the menu by holding keys frame by frame. Each test writes a save file
 * first and starts from it. Leave circles a planet until the speed and facing fit, then jumps.
 * Until advances frames until a condition holds. On checks whether the player stands on a given
 * planet.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Xunit;
using Keys = Microsoft.Xna.Framework.Input.Keys;

public class PlayTests
{
    /// <summary>
    /// These are the top-left corners of the level's three planets; On adds the 128 radius to reach
    /// each centre.
    /// </summary>
    static readonly Vector2 first = new Vector2(0, 0), checkpoint = new Vector2(450, 450), last = new Vector2(900, 900);

    static play Alone(string level = "cutscene1")
    {
        // Alone writes the save as a level path plus a number before Choose(0) starts the game, so
        // each test starts from a known level.
        File.WriteAllText("content/save.dat", "content/levels/" + level + ".txt\n0\n");
        play p = new play();
        p.Choose(0);
        return p;
    }

    // Walks right round the planet until it is fast enough and faces 'angle' (0 = right, 180 = left), then leaves it.
    static void Leave(play p, float angle, float speed)
    {
        for (int i = 0; i < 2000; i++)
        {
            // This keeps rotation minus angle within the 3 degrees just below angle. For example,
            // rotation 358 with angle 0 gives (361 % 360 + 360) % 360 = 1, which passes. The
            // second modulo turns negative remainders positive, so rotation 0 with angle 180 gives
            // 183.
            float facing = ((p.Get<float>("rotation") + 3 - angle) % 360 + 360) % 360;
            if (p.Get<float>("vel") >= speed && facing < 3)
            {
                // Right and Space are held in the same frame, so the jump happens at the checked
                // speed and facing.
                p.Frames(1, Keys.Right, Keys.Space);
                return;
            }
            p.Frames(1, Keys.Right);
        }
        throw new Exception("never left the planet");
    }

    // Standing on the planet whose corner is 'planet' (radius 128).
    static bool On(play p, Vector2 planet)
    {
        // The player counts as standing on the planet when their distance from its centre is
        // within one pixel of the radius.
        return Math.Abs(Vector2.Distance(p.Get<Vector2>("pgposition"), planet + new Vector2(128, 128)) - 128) < 1;
    }

    static void Until(play p, Func<bool> done)
    {
        // After at most 1500 frames the assert fails, so a condition that never holds ends the
        // test instead of hanging it.
        for (int i = 0; i < 1500 && !done(); i++) p.Frames(1);
        Assert.True(done());
    }

    [Fact]
    public void Alone_plays_the_saved_level_from_planet_to_planet_to_the_next_level()
    {
        play p = Alone();
        Assert.False(p.Get<bool>("mainmenu"));
        Assert.Equal(3, p.Get<Prova.planetsobj[]>("planets").Length);
        Assert.True(On(p, first));
        Leave(p, 0, 230);
        Assert.True(p.Get<bool>("fly"));
        Until(p, () => p.Get<Vector2>("gplanet") == checkpoint);
        Assert.True(p.Get<bool>("cancheck"));
        Assert.Equal(1, p.Get<int>("foundsecret"));
        Leave(p, 0, 230);
        // The level has changed once planets[1] leaves the checkpoint position; the next level
        // puts it at (-450, 450).
        Until(p, () => p.Get<Prova.planetsobj[]>("planets")[1].position != checkpoint);
        // Finishing the level saves the next level's path together with 1.
        Assert.Equal(new[] { "content/levels/cutscene2.txt", "1" }, File.ReadAllLines("content/save.dat"));
        Assert.Equal(new Vector2(-450, 450), p.Get<Prova.planetsobj[]>("planets")[1].position);
    }

    [Fact]
    public void The_second_level_leads_to_the_credits_and_the_story_starts_again()
    {
        play p = Alone("cutscene2");
        Leave(p, 180, 230);
        Until(p, () => p.Get<Vector2>("gplanet") == new Vector2(-450, 450));
        Leave(p, 180, 230);
        // Four events mark the credits; the save then points back to the first level with 0.
        Until(p, () => p.Get<Prova.Events[]>("eventi").Length == 4);
        Assert.Equal(new[] { "content/levels/cutscene1.txt", "0" }, File.ReadAllLines("content/save.dat"));
    }

    [Fact]
    public void Falling_below_the_dead_zone_returns_to_the_start_then_to_the_checkpoint()
    {
        play p = Alone();
        // Leaving at speed 100 facing left ends in a fall; the second fall, after touching the
        // checkpoint planet, respawns there.
        Leave(p, 180, 100);
        Until(p, () => p.Get<bool>("dead"));
        Assert.True(On(p, first));
        Leave(p, 0, 230);
        Until(p, () => p.Get<Vector2>("gplanet") == checkpoint);
        Until(p, () => !p.Get<bool>("dead"));
        Leave(p, 180, 100);
        Until(p, () => p.Get<bool>("dead"));
        Assert.True(On(p, checkpoint));
    }

    [Fact]
    public void Touching_the_obstacle_sends_the_player_back_to_the_start()
    {
        play p = Alone();
        // Leaving right at 450 is fast enough to reach the obstacle.
        Leave(p, 0, 450);
        Until(p, () => p.Get<bool>("dead"));
        Assert.True(On(p, first));
    }

    [Fact]
    public void Escape_pauses_Resume_goes_on_and_Menu_returns_to_the_title()
    {
        play p = Alone();
        p.Frames(1, Keys.Escape);
        Assert.True(p.Get<bool>("pause"));
        // Space is held for 20 frames while the pause menu is open.
        p.Frames(20, Keys.Space);
        Assert.False(p.Get<bool>("pause"));
        p.Frames(1, Keys.Escape);
        p.Frames(20);
        // One Right moves the pause selection to Menu, and the next frame's Space picks it.
        p.Frames(1, Keys.Right);
        p.Frames(1, Keys.Space);
        Assert.True(p.Get<bool>("mainmenu"));
        // Five planets show that the title scene has loaded again.
        Assert.Equal(5, p.Get<Prova.planetsobj[]>("planets").Length);
    }

    [Fact]
    public void Credits_shows_its_lines_one_after_the_other()
    {
        play p = new play();
        p.Choose(1);
        p.Frames(5);
        Assert.Equal("Alone", p.Get<string>("text"));
        Until(p, () => p.Get<string>("text") == "A game by the Alone team");
    }
}
