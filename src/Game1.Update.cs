/*
 * Advances the game by one frame: ambient particles and parallax, the pause and main menus, the
 * WinForms event editor, the level editor tools, then movement, orbiting, jumping, falling,
 * collisions, scripted events and the camera. All of it reads and writes fields of the partial
 * Game1 class, which it shares with methods such as loadlevel, savelevel, calcoll and camera2d.
 * The order matters: pause handling decides whether the simulation blocks run, editor blocks
 * reshape the level arrays before the gameplay blocks read them, and the camera is placed only
 * after pgposition is final. Most key actions wait on a frame counter (editi, meni, pausi, canci,
 * canwind, ombri) passing a threshold and reset it when they fire.
 */
#region Using Statements
using System;
using System.Windows.Forms;

using System.Diagnostics;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;
#endregion

namespace Prova
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // endrotation grows by 0.5 on every call, including while paused or in a menu, so
            // anything that reads it keeps turning regardless of game state.
            this.endrotation += 0.5f;
            // While menuselect is 1, zoom is forced back to 1 at the start of each frame, which
            // undoes any zoom change made later in the previous frame. Both the main menu cursor
            // and the scripted event type 99 can leave menuselect at 1.
            if (this.menuselect == 1)
            {
                this.zoom = 1f;
            }
            // misce.upload is a one-shot request raised by the misce dialog; it is cleared before
            // the checks, so each request is tried once whether or not it succeeds.
            if (this.misce.upload)
            {
                this.misce.upload = false;
                // An upload is allowed only when endposition differs from startposition, from
                // positioncheck and from the fixed coordinate compared last. The level is written
                // to temp.txt first, and only then is alonet.exe started as a separate process.
                if ((this.endposition != this.startposition) && (this.endposition != this.positioncheck) && (this.endposition != new Vector2(-2200f, -1470f)))
                {
                    this.savelevel("temp.txt");
                    Process.Start(@"content/levels/alonet.exe");
                }
                else
                {
                    MessageBox.Show("Cannot upload, end position is the same of startposition or checkpoint, or end isn't placed");
                }
            }
            // firstloading is cleared on every call, so it can read true only until the first
            // Update has run.
            this.firstloading = false;
            // gplanet holds the position of the planet being orbited, since the orbit block
            // compares it with each planet's position. In alonet mode, orbiting the end planet
            // loads a random level: rnd.Next(alonetlevels) returns 0 to alonetlevels-1, so with 5
            // levels the file is one of 0.txt to 4.txt, and the same level can come up again.
            if (this.alonetactive)
            {
                if (this.endposition == this.gplanet)
                {
                    this.loadlevel(Application.StartupPath + @"/content/levels/alonet/" + Convert.ToString(this.rnd.Next(this.alonetlevels)) + ".txt");
                }
            }
            // Moves every meteo drop according to its type, then wraps it to the opposite screen
            // edge using larg and alt. Drops are never recreated; they are only moved and wrapped,
            // so their count stays fixed.
            foreach (tempo drop in this.meteo)
            {
                if (drop.type == 0)
                {
                    // Type 0 drops move only while mod is 1, by 10 px left and 10 px down per
                    // frame, a 45-degree diagonal. The B key sets mod to 1 on every drop when it
                    // switches to type 0; without that these drops would stay still.
                    if (drop.mod == 1)
                    {
                        drop.position.X -= 10f;
                        drop.position.Y += 10f;
                    }
                }
                if (drop.type == 1)
                {
                    if (drop.mod == 1)
                    {
                        // Random.Next(1, 2) excludes its upper bound and always returns 1, so the
                        // sideways drift is exactly 1 px per frame in the direction held by mod: 1
                        // right, 0 left.
                        drop.position.X += this.rnd.Next(1, 2);
                    }
                    if (drop.mod == 0)
                    {
                        drop.position.X -= this.rnd.Next(1, 2);
                    }
                    // The fall is 1 to 3 px per frame, because the upper bound 4 is excluded.
                    drop.position.Y += this.rnd.Next(1, 4);
                    // A fresh divisor from 1 to 29 is drawn for each drop on each frame, so
                    // direction changes come at irregular times; with divisor 1 the test always
                    // passes. When it passes, mod becomes 1 or 0 with equal odds, because
                    // rnd.Next(10) below 5 covers five of the ten values.
                    if ((this.framestep % this.rnd.Next(1, 30)) == 0)
                    {
                        if (this.rnd.Next(10) < 5)
                        {
                            drop.mod = 1;
                        }
                        else
                        {
                            drop.mod = 0;
                        }
                    }
                }
                // Type 5 drops rise by 2 px per frame and wrap from the top edge back to alt.
                if (drop.type == 5)
                {
                    drop.position.Y -= 2f;
                }
                // Wrapping jumps straight to the opposite edge instead of keeping the overshoot.
                // For example, a drop at X -10 lands at larg, not at larg - 10.
                if (drop.position.X < 0f)
                {
                    drop.position.X = this.larg;
                }
                if (drop.position.X > this.larg)
                {
                    drop.position.X = 0f;
                }
                if (drop.position.Y > this.alt)
                {
                    drop.position.Y = 0f;
                }
                if (drop.position.Y < 0f)
                {
                    drop.position.Y = this.alt;
                }
            }
            // Falling below thedeadzone.Y counts as a death. Outside the editor and main menu,
            // pgposition is sent back to the checkpoint or the start, and a fade and a control
            // lock begin. The movement flags after that are cleared in every case, editor
            // included.
            if (this.pgposition.Y > this.thedeadzone.Y)
            {
                if (!this.editor && !this.mainmenu)
                {
                    // Both branches perform the same reset and differ only in the target:
                    // positioncheck when cancheck is set, startposition otherwise. gplanet gets
                    // the same value, so the orbit block attaches pgposition to a planet at
                    // exactly that spot on the next frame.
                    if (this.cancheck)
                    {
                        this.pgposition = this.positioncheck;
                        this.gplanet = this.positioncheck;
                        // deadalpha starts at 255, and the unpaused block lowers it by 2 per
                        // frame. After 126 frames it reaches 3 (255 - 2*126), which is below 5, so
                        // dead is cleared and cancontrol returns.
                        this.deadalpha = 255;
                        this.dead = true;
                        this.cancontrol = false;
                        // animation packs sprite state into a Vector3. X is the frame. Z selects
                        // the sequence: walking uses 0 or 2, jumping 3 or 4, idling 5. Y is a step
                        // counter used for timing frame changes.
                        this.animation.X = 0f;
                        this.animation.Z = 5f;
                        // diffx and diffy are zeroed before and after the rebuild. With them at 0,
                        // the next parallax pass shifts every layer by pgposition times mult times
                        // zoom, not by one frame's movement, and the edge wrap then puts any layer
                        // that runs past an edge exactly on the opposite one.
                        this.diffx = 0f;
                        this.diffy = 0f;
                        // px is rebuilt with 250 entries at random positions inside larg by alt.
                        // The last matching test sets mult: an index divisible by 5 gets 0.5, else
                        // by 3 gets 0.35, else by 2 gets 0.2, and other indices keep the value
                        // parallax starts with. For example, index 6 ends at 0.35, 10 and 30 at
                        // 0.5, and 7 is left untouched.
                        this.px = new parallax[250];
                        for (int idx = 0; idx < this.px.Length; idx++)
                        {
                            this.px[idx] = new parallax();
                            this.px[idx].position.X = this.rnd.Next(this.larg);
                            this.px[idx].position.Y = this.rnd.Next(this.alt);
                            if ((idx % 2) == 0)
                            {
                                this.px[idx].mult = 0.2f;
                            }
                            if ((idx % 3) == 0)
                            {
                                this.px[idx].mult = 0.35f;
                            }
                            if ((idx % 5) == 0)
                            {
                                this.px[idx].mult = 0.5f;
                            }
                        }
                        this.diffx = 0f;
                        this.diffy = 0f;
                    }
                    else
                    {
                        // The same reset as the checkpoint branch, sending pgposition and gplanet
                        // to startposition instead.
                        this.pgposition = this.startposition;
                        this.gplanet = this.startposition;
                        this.deadalpha = 255;
                        this.dead = true;
                        this.cancontrol = false;
                        this.animation.X = 0f;
                        this.animation.Z = 5f;
                        this.diffx = 0f;
                        this.diffy = 0f;
                        this.px = new parallax[250];
                        for (int idx = 0; idx < this.px.Length; idx++)
                        {
                            this.px[idx] = new parallax();
                            this.px[idx].position.X = this.rnd.Next(this.larg);
                            this.px[idx].position.Y = this.rnd.Next(this.alt);
                            if ((idx % 2) == 0)
                            {
                                this.px[idx].mult = 0.2f;
                            }
                            if ((idx % 3) == 0)
                            {
                                this.px[idx].mult = 0.35f;
                            }
                            if ((idx % 5) == 0)
                            {
                                this.px[idx].mult = 0.5f;
                            }
                        }
                        this.diffx = 0f;
                        this.diffy = 0f;
                    }
                }
                // These flags are cleared even in the editor or main menu. With rotplanet on and
                // gravity, fly, jump and ombr off, the orbit block takes over as soon as gplanet
                // matches a planet.
                this.rotplanet = true;
                this.gravity = false;
                this.fly = false;
                this.jump = false;
                this.ombr = false;
            }
            // Everything in this block is skipped while paused. That freezes screen fades,
            // parallax, the death fade-out, grass, audio updates and the live sync from the misce
            // dialog.
            if (!this.pause)
            {
                // fadein lowers fadeoutv by 2 per frame until it is 2 or less, then clears both
                // fade flags. fadeout raises it by 2 while it is below 253, so starting from 0 it
                // stops at 254. Events 23 and 25 switch between the two directions.
                if (this.fadein)
                {
                    if (this.fadeoutv > 2)
                    {
                        this.fadeoutv -= 2;
                    }
                    else
                    {
                        this.fadein = false;
                        this.fadeout = false;
                    }
                }
                if (this.fadeout && (this.fadeoutv < 253))
                {
                    this.fadeoutv += 2;
                }
                // Each layer moves opposite to pgposition's movement since the last frame, scaled
                // by its mult and by zoom, so layers with a larger mult move more. For example, if
                // pgposition.X goes from 100 to 110 with mult 0.5 and zoom 1, the layer moves 5 px
                // left.
                foreach (parallax layer in this.px)
                {
                    layer.position.X -= (((this.pgposition.X - this.diffx) * layer.mult) * this.zoom);
                    layer.position.Y -= (((this.pgposition.Y - this.diffy) * layer.mult) * this.zoom);
                    if (layer.position.X > this.larg)
                    {
                        layer.position.X = 0f;
                    }
                    if (layer.position.X < 0f)
                    {
                        layer.position.X = this.larg;
                    }
                    if (layer.position.Y > this.alt)
                    {
                        layer.position.Y = 0f;
                    }
                    if (layer.position.Y < 0f)
                    {
                        layer.position.Y = this.alt;
                    }
                }
                // planetx layers use the same shift and wrap as px against the same diffx/diffy
                // baseline. For that reason both loops must run before the baseline is updated.
                foreach (parallax layer in this.planetx)
                {
                    layer.position.X -= (((this.pgposition.X - this.diffx) * layer.mult) * this.zoom);
                    layer.position.Y -= (((this.pgposition.Y - this.diffy) * layer.mult) * this.zoom);
                    if (layer.position.X > this.larg)
                    {
                        layer.position.X = 0f;
                    }
                    if (layer.position.X < 0f)
                    {
                        layer.position.X = this.larg;
                    }
                    if (layer.position.Y > this.alt)
                    {
                        layer.position.Y = 0f;
                    }
                    if (layer.position.Y < 0f)
                    {
                        layer.position.Y = this.alt;
                    }
                }
                // Storing this frame's position makes the next frame's parallax shift equal to
                // exactly one frame of movement. The death, obstacle and F-key resets set this
                // baseline to 0 instead.
                this.diffx = this.pgposition.X;
                this.diffy = this.pgposition.Y;
                // This is the death fade-out: deadalpha falls by 2 per unpaused frame, and control
                // is restored once it drops below 5.
                if (this.dead)
                {
                    this.deadalpha -= 2;
                    if (this.deadalpha < 5)
                    {
                        this.dead = false;
                        this.cancontrol = true;
                    }
                }
                // Counts the planets whose on-screen centre lies within 129*zoom of
                // specularposition. getRenderPos receives the planet's top-left corner, and 128 is
                // added on each axis to reach the centre. The counter is cleared only at the very
                // end of the gametype 0 branch.
                foreach (planetsobj planet in this.planets)
                {
                    if (Vector2.Distance(this.specularposition, new Vector2(this.camera2d.getRenderPos(planet.position, this.zoom).X + 128f, this.camera2d.getRenderPos(planet.position, this.zoom).Y + 128f)) < (129f * this.zoom))
                    {
                        this.planetonmoon++;
                    }
                }
                // alight moves in steps of 5 and is clamped to 0..255. It falls while at least one
                // planet is counted and zoom is above 1.13, and it rises whenever none is counted.
                // With planets counted at zoom 1.13 or lower it keeps its value.
                if (this.planetonmoon > 0)
                {
                    if (this.zoom > 1.13)
                    {
                        if (this.alight > 0)
                        {
                            this.alight -= 5;
                        }
                        if (this.alight < 0)
                        {
                            this.alight = 0;
                        }
                    }
                }
                else
                {
                    if (this.alight < 255)
                    {
                        this.alight += 5;
                    }
                    if (this.alight > 255)
                    {
                        this.alight = 255;
                    }
                }
                // While the misce dialog is visible, its controls are copied into these fields
                // every frame, so changes take effect immediately; after it closes, the last
                // copied values remain. The byte casts from the numeric controls need values in
                // 0..255, because an explicit decimal-to-byte conversion outside that range
                // throws.
                if (this.misce.Visible)
                {
                    this.obscurevalue = (byte) this.misce.lightq.Value;
                    this.obscure = this.misce.obscure.Checked;
                    this.specq = (byte) this.misce.Specint.Value;
                    this.solidq = (byte) this.misce.Solint.Value;
                    this.sr = (byte) this.misce.SR.Value;
                    this.sg = (byte) this.misce.SG.Value;
                    this.sb = (byte) this.misce.SB.Value;
                    this.pr = (byte) this.misce.PR.Value;
                    this.pgg = (byte) this.misce.PG.Value;
                    this.pb = (byte) this.misce.PB.Value;
                    this.speculardirection = (float) this.misce.direction.Value;
                    this.grassvisible = this.misce.GrassOpt.Checked;
                }
                // lollo grows by 0.1 per unpaused frame and is passed to the shader's lollo
                // parameter as a running counter.
                this.lollo += 0.1f;
                this.shader.Parameters["lollo"].SetValue(this.lollo);
                // prevrottemp turns by tempplanetvel each frame, forward when tempplandir is 1 and
                // backward otherwise; the D key flips the direction. Its current value becomes the
                // rotation of the next planet placed with the editor or added by event type 21.
                if (this.tempplandir == 1)
                {
                    this.prevrottemp += this.tempplanetvel;
                }
                else
                {
                    this.prevrottemp -= this.tempplanetvel;
                }
                // raina cycles 0, 1, 2, stepping every 15 frames. grassanim cycles 0..3, stepping
                // every 30 frames. Both are driven by framestep, which advances only in the
                // gametype 0 branch.
                if ((this.framestep % 15) == 0)
                {
                    this.raina++;
                }
                if (this.raina > 2)
                {
                    this.raina = 0;
                }
                if ((this.framestep % 30) == 0)
                {
                    this.grassanim++;
                    if (this.grassanim > 3)
                    {
                        this.grassanim = 0;
                    }
                }
                // Grass is animated only when blades exist and planetcount is positive. A blade's
                // position is relative to its planet's top-left corner, and planetindex counts
                // from 1 (event 21 gives the first group index 1), which is why the lookup
                // subtracts 1.
                if (this.grasso.Length != 0)
                {
                    foreach (grassobj blade in this.grasso)
                    {
                        if (this.planetcount > 0)
                        {
                            // Blades more than 16 px from pgposition sway freely. Nearer blades
                            // bend according to how originalangle compares with rotation, the
                            // angle pgposition uses on its orbit.
                            if (Vector2.Distance(this.pgposition, new Vector2(blade.position.X + this.planets[blade.planetindex - 1].position.X, blade.position.Y + this.planets[blade.planetindex - 1].position.Y)) > 16f)
                            {
                                // Free sway changes the angle by 1 per frame: mode 1 decreases it
                                // and mode 0 increases it. The mode flips once the angle passes 30
                                // beyond originalangle on either side, giving a swing of about
                                // ±30.
                                if (blade.mode == 1)
                                {
                                    blade.angle--;
                                }
                                if (blade.mode == 0)
                                {
                                    blade.angle++;
                                }
                                if (blade.angle < (blade.originalangle - 30f))
                                {
                                    blade.mode = 0;
                                }
                                if (blade.angle > (blade.originalangle + 30f))
                                {
                                    blade.mode = 1;
                                }
                                // Only meteo[1] is checked, because the B key gives every drop the
                                // same type, and so meteo must hold at least two drops. When that
                                // type is 0, each blade also gets a random jolt of -10 to 9 per
                                // frame, because the upper bound of Next is excluded.
                                if (this.meteo[1].type == 0)
                                {
                                    blade.angle += this.rnd.Next(-10, 10);
                                }
                            }
                            else
                            {
                                // Converting both angles to radians keeps their order, so this
                                // simply compares originalangle with rotation. A larger
                                // originalangle bends the blade by +5 per frame and a smaller one
                                // by -5. The bend stops once the ±90 bound is crossed, so it can
                                // end up to 5 past that bound.
                                if (MathHelper.ToRadians(blade.originalangle) > MathHelper.ToRadians(this.rotation))
                                {
                                    blade.mode = 0;
                                }
                                if (MathHelper.ToRadians(blade.originalangle) < MathHelper.ToRadians(this.rotation))
                                {
                                    blade.mode = 1;
                                }
                                if (blade.angle > (blade.originalangle - 90f))
                                {
                                    if (blade.mode == 1)
                                    {
                                        blade.angle -= 5f;
                                    }
                                }
                                if (blade.angle < (blade.originalangle + 90f))
                                {
                                    if (blade.mode == 0)
                                    {
                                        blade.angle += 5f;
                                    }
                                }
                            }
                        }
                    }
                }
                // Category volume follows zoom: zoom 1 gives 2 and zoom 0.5 gives 1. The listener
                // stays at the origin and the emitter sits zoom*100 away on Z, so the emitter
                // distance also grows with zoom. audioEngine.Update runs once per unpaused frame.
                this.volcategory.SetVolume(this.zoom * 2f);
                this.audioEngine.Update();
                this.alistener.Position = new Vector3(0f, 0f, 0f);
                this.amitter.Position = new Vector3(0f, 0f, this.zoom * 100f);
            }
            // Keyboard and mouse are read once here, and every later check in this frame shares
            // that reading. prevkey is refreshed only at the end of the gametype 0 branch.
            KeyboardState keyboard = Keyboard.GetState();
            MouseState mouse = Mouse.GetState();
            // Pause menu. Left and Right move between two entries, 0 to resume and 1 to return to
            // the title, with wrap-around. pausi makes a held key move the cursor at most once
            // every 16 frames, and it counts only while paused.
            if (this.pause)
            {
                if (keyboard.IsKeyDown(Keys.Left) && (this.pausi > 15))
                {
                    this.pausemenu--;
                    this.pausi = 0;
                }
                if (keyboard.IsKeyDown(Keys.Right) && (this.pausi > 15))
                {
                    this.pausemenu++;
                    this.pausi = 0;
                }
                if (this.pausemenu > 1)
                {
                    this.pausemenu = 0;
                }
                if (this.pausemenu < 0)
                {
                    this.pausemenu = 1;
                }
                this.pausi++;
                // Resuming restarts the music outside the editor. In the editor it zeroes editi
                // instead, so editor keys wait another 31 frames, and the Space press that closed
                // the menu cannot also place an object in the editor block of this same frame.
                if (keyboard.IsKeyDown(Keys.Space) && (this.pausemenu == 0))
                {
                    this.pause = false;
                    this.pausi = 0;
                    this.pausemenu = 0;
                    if (!this.editor)
                    {
                        this.mp3resume();
                    }
                    else
                    {
                        this.editi = 0;
                    }
                }
                // Returning to the title. If the editor was entered from the main menu (inmenu),
                // the user is asked about saving: any answer except No, followed by a dialog that
                // is not cancelled, writes the level. The title level is then loaded and the mode
                // flags are reset so that the main menu block takes over.
                if (keyboard.IsKeyDown(Keys.Space) && (this.pausemenu == 1))
                {
                    if (this.inmenu)
                    {
                        DialogResult result = MessageBox.Show("Would you save your level before exit?", "Alone", MessageBoxButtons.YesNo);
                        if (result != DialogResult.No)
                        {
                            this.save.Filter = "txt (*.txt)|*.txt";
                            if (this.save.ShowDialog() == DialogResult.Cancel)
                            {
                                MessageBox.Show("File not saved");
                            }
                            else
                            {
                                this.savelevel(this.save.FileName);
                                // The save dialog can change the process's current directory.
                                // Setting it back to the startup folder keeps relative paths such
                                // as content/levels/newtitle.txt resolving afterwards.
                                Directory.SetCurrentDirectory(Application.StartupPath);
                            }
                        }
                    }
                    this.pausemenu = 0;
                    this.editor = false;
                    this.pause = false;
                    // canmp3fade stays on, so besides this direct call the gametype 0 branch also
                    // calls mp3fade(fadevalue) on every following frame.
                    this.canmp3fade = true;
                    this.mp3fade(9000);
                    this.loadlevel(@"content/levels/newtitle.txt");
                    this.canedit = false;
                    this.totsecret = 0;
                    this.alonetactive = false;
                    this.menuselect = 0;
                    this.mainmenu = true;
                    this.meni = 0;
                    this.diffx = 0f;
                    this.diffy = 0f;
                    this.inmenu = false;
                }
            }
            // The rest of the frame runs only when not paused. Several keys open dialogs with
            // ShowDialog, which is modal and blocks this Update call until the dialog closes, so
            // the game does not advance while one is open.
            if (!this.pause)
            {
                // M opens the misce dialog, but only when neither it nor the event form is already
                // visible.
                if (keyboard.IsKeyDown(Keys.M) && (!this.misce.Visible && !this.form.Visible))
                {
                    this.misce.ShowDialog();
                }
                // N walks through every event and opens one modal viewer per event of types 0 to
                // 3; events of other types are passed over. Only type 0 fills label4; for the
                // other types label4 keeps whatever the previous event put there. continue in
                // those cases has the same effect as break here: the loop moves to the next event.
                if (keyboard.IsKeyDown(Keys.N) && !this.eview.Visible)
                {
                    foreach (Events ev in this.eventi)
                    {
                        switch (ev.type)
                        {
                            case 0:
                                this.eview.label1.Text = "type: text";
                                this.eview.label2.Text = "active: " + Convert.ToString(ev.active);
                                this.eview.label3.Text = "duration: " + Convert.ToString(ev.duration);
                                this.eview.label4.Text = "text: " + ev.text;
                                this.eview.label5.Text = "position: " + Convert.ToString(ev.position);
                                this.eview.ShowDialog();
                                break;
                            case 1:
                                this.eview.label1.Text = "type: zoom";
                                this.eview.label2.Text = "active: " + Convert.ToString(ev.active);
                                this.eview.label3.Text = "duration: " + Convert.ToString(ev.duration);
                                this.eview.label5.Text = "position: " + Convert.ToString(ev.position);
                                this.eview.ShowDialog();
                                continue;
                            case 2:
                                this.eview.label1.Text = "type: camera movements";
                                this.eview.label2.Text = "active: " + Convert.ToString(ev.active);
                                this.eview.label3.Text = "duration: " + Convert.ToString(ev.duration);
                                this.eview.label5.Text = "position: " + Convert.ToString(ev.position);
                                this.eview.ShowDialog();
                                continue;
                            case 3:
                                this.eview.label1.Text = "type: timeidle";
                                this.eview.label2.Text = "active: " + Convert.ToString(ev.active);
                                this.eview.label3.Text = "duration: " + Convert.ToString(ev.duration);
                                this.eview.label5.Text = "position: " + Convert.ToString(ev.position);
                                this.eview.ShowDialog();
                                continue;
                        }
                    }
                }
                this.ii++;
                if (keyboard.IsKeyDown(Keys.I) && !this.form.Visible)
                {
                    if (this.ii > 15)
                    {
                        this.ii = 0;
                        this.framestepstring = this.framestepstring + " > " + Convert.ToString(this.framestep);
                    }
                }
                // R calls resetevent on every frame it is held, with no frame-count limit.
                if (keyboard.IsKeyDown(Keys.R) && !this.form.Visible)
                {
                    this.resetevent();
                }
                // Network state is updated only when a client or a server object exists.
                if ((this._client != null) || (this._server != null))
                {
                    this.UpdateNetwork();
                }
                // G opens the event form to create an event at pgposition, with the coordinates
                // truncated to int. showeventnumber -1 means no jump is requested, and
                // numericUpDown4 is capped at the last valid event index, which is -1 when there
                // are no events. cancontrol stays off until the new-event handling after OK turns
                // it back on.
                if (keyboard.IsKeyDown(Keys.G))
                {
                    if (!this.form.Visible)
                    {
                        this.form.posx = (int) this.pgposition.X;
                        this.form.posy = (int) this.pgposition.Y;
                        this.form.showeventnumber = -1;
                        this.form.numericUpDown4.Maximum = this.eventi.Length - 1;
                        this.cancontrol = false;
                        this.form.ShowDialog();
                    }
                }
                // If the form asks to show an event, pgposition jumps to that event and the
                // request is cleared, so the jump happens once.
                if ((this.form.showeventnumber != -1) && this.form.Visible)
                {
                    this.pgposition = this.eventi[this.form.showeventnumber].position;
                    this.form.showeventnumber = -1;
                }
                // T edits an existing event. When pgposition lies strictly inside an event's 32x32
                // box, the event's data is loaded into both the form's fields and its controls,
                // and modify records the index so the OK handling writes back instead of
                // appending. caneditevent stays false until that write-back, and prevpgposition
                // keeps the spot to return to.
                if (!this.form.Visible && this.caneditevent)
                {
                    if (this.eventi.Length != 0)
                    {
                        for (int idx = 0; idx < this.eventi.Length; idx++)
                        {
                            if (((this.pgposition.X > this.eventi[idx].position.X) && (this.pgposition.X < (this.eventi[idx].position.X + 32f))) && ((this.pgposition.Y > this.eventi[idx].position.Y) && (this.pgposition.Y < (this.eventi[idx].position.Y + 32f))))
                            {
                                if (keyboard.IsKeyDown(Keys.T))
                                {
                                    this.prevpgposition = this.pgposition;
                                    this.caneditevent = false;
                                    this.form.numericUpDown4.Maximum = this.eventi.Length - 1;
                                    this.form.modify = idx;
                                    this.form.active = this.eventi[idx].originalactive;
                                    this.form.activate = this.eventi[idx].canpassev;
                                    this.form.eventtype = this.eventi[idx].type;
                                    this.form.duration = this.eventi[idx].duration;
                                    this.form.distance = Convert.ToInt32(this.eventi[idx].distance);
                                    this.form.text = this.eventi[idx].text;
                                    this.form.activatenumber = this.eventi[idx].whenevnumb;
                                    this.form.numericUpDown1.Value = this.form.eventtype;
                                    this.form.textBox2.Text = this.form.text;
                                    this.form.numericUpDown2.Value = this.form.distance;
                                    this.form.checkBox1.Checked = this.form.active;
                                    this.form.numericUpDown3.Value = this.form.duration;
                                    this.form.numericUpDown4.Value = this.form.activatenumber;
                                    this.form.checkBox2.Checked = this.form.activate;
                                    this.form.ShowDialog();
                                }
                            }
                        }
                    }
                }
                // Write-back after editing: the form is closed, okselect is 1 and modify points at
                // the event. originalactive receives the same value as active. The form's controls
                // are then reset to the defaults also used for new events (type 0, distance 120,
                // duration 256, target 0, both boxes unchecked), and pgposition returns to where T
                // was pressed.
                if (!this.form.Visible && ((this.form.okselect == 1) && (this.form.modify != -1)))
                {
                    this.eventi[this.form.modify].active = this.form.active;
                    this.eventi[this.form.modify].distance = this.form.distance;
                    this.eventi[this.form.modify].duration = this.form.duration;
                    this.eventi[this.form.modify].originalactive = this.form.active;
                    this.eventi[this.form.modify].text = this.form.text;
                    this.eventi[this.form.modify].type = this.form.eventtype;
                    this.eventi[this.form.modify].whenevnumb = this.form.activatenumber;
                    this.eventi[this.form.modify].canpassev = this.form.activate;
                    this.form.okselect = 0;
                    this.form.modify = -1;
                    this.pgposition = this.prevpgposition;
                    this.cancontrol = true;
                    this.editor = true;
                    this.form.textBox2.Text = "";
                    this.form.numericUpDown1.Value = 0;
                    this.form.numericUpDown2.Value = 120;
                    this.form.numericUpDown3.Value = 256;
                    this.form.numericUpDown4.Value = 0;
                    this.form.checkBox1.Checked = false;
                    this.form.checkBox2.Checked = false;
                    this.caneditevent = true;
                }
                // New event: with modify at -1, an OK result is appended. The array grows by one,
                // and the old entries are carried over as references, since each freshly
                // constructed Events is immediately replaced. The new event's position comes from
                // posx and posy, which were captured when G was pressed. Both the form's fields
                // and its controls are then reset, so the next G starts blank.
                if (!this.form.Visible && ((this.form.okselect == 1) && (this.form.modify == -1)))
                {
                    this.tempeventi = this.eventi;
                    this.eventi = new Events[this.eventi.Length + 1];
                    for (int idx = 0; idx < this.tempeventi.Length; idx++)
                    {
                        this.eventi[idx] = new Events();
                        this.eventi[idx] = this.tempeventi[idx];
                    }
                    this.eventi[this.eventi.Length - 1] = new Events();
                    this.eventi[this.eventi.Length - 1].position.X = this.form.posx;
                    this.eventi[this.eventi.Length - 1].position.Y = this.form.posy;
                    this.eventi[this.eventi.Length - 1].text = this.form.text;
                    this.eventi[this.eventi.Length - 1].type = this.form.eventtype;
                    this.eventi[this.eventi.Length - 1].duration = this.form.duration;
                    this.eventi[this.eventi.Length - 1].distance = this.form.distance;
                    this.eventi[this.eventi.Length - 1].canpassev = this.form.activate;
                    this.eventi[this.eventi.Length - 1].active = this.form.active;
                    this.eventi[this.eventi.Length - 1].whenevnumb = this.form.activatenumber;
                    this.eventi[this.eventi.Length - 1].originalactive = this.form.active;
                    this.form.okselect = 0;
                    this.form.text = "";
                    this.form.eventtype = 0;
                    this.form.duration = 256;
                    this.form.distance = 120;
                    this.form.activate = false;
                    this.form.active = false;
                    this.form.activatenumber = 0;
                    this.form.textBox2.Text = "";
                    this.form.numericUpDown1.Value = 0;
                    this.form.numericUpDown2.Value = 120;
                    this.form.numericUpDown3.Value = 256;
                    this.form.numericUpDown4.Value = 0;
                    this.form.checkBox1.Checked = false;
                    this.form.checkBox2.Checked = false;
                    this.cancontrol = true;
                    this.editor = true;
                }
                // gametype 0 holds the rest of the frame: menus, editor and all gameplay. For any
                // other gametype none of it runs, including the framestep count, the camera update
                // and base.Update.
                if (this.gametype == 0)
                {
                    // Main menu. Five entries, 0 to 4, wrap in both directions, and meni lets a
                    // held key act at most once every 16 frames. Space runs the highlighted entry.
                    if (this.mainmenu)
                    {
                        this.meni++;
                        if (keyboard.IsKeyDown(Keys.Right) && (this.meni > 15))
                        {
                            this.menuselect++;
                            if (this.menuselect > 4)
                            {
                                this.menuselect = 0;
                            }
                            this.meni = 0;
                        }
                        if (keyboard.IsKeyDown(Keys.Left) && (this.meni > 15))
                        {
                            this.menuselect--;
                            if (this.menuselect < 0)
                            {
                                this.menuselect = 4;
                            }
                            this.meni = 0;
                        }
                        if (keyboard.IsKeyDown(Keys.Space) && (this.meni > 15))
                        {
                            switch (this.menuselect)
                            {
                                // Continue: content/save.dat holds a level path on its first line
                                // and the total of secrets found on its second. Event type 16
                                // writes both lines, and the credits path and event type 99 reset
                                // them.
                                case 0:
                                    this.mp3fade(9900);
                                    this.canedit = false;
                                    this.timeidle = 0;
                                    StreamReader reader = new StreamReader(@"content/save.dat");
                                    string line = reader.ReadLine();
                                    this.loadlevel(line);
                                    line = reader.ReadLine();
                                    this.totsecret = Convert.ToInt32(line);
                                    reader.Close();
                                    this.mainmenu = false;
                                    this.cancontrol = true;
                                    break;

                                // Credits: loads credits.txt with rotation -90 and the editor off;
                                // clearing mainmenu stops this menu block.
                                case 1:
                                    this.mp3fade(9900);
                                    this.mainmenu = false;
                                    this.rotation = -90f;
                                    this.loadlevel(@"content/levels/credits.txt");
                                    this.editor = false;
                                    break;

                                // Level editor: fullscreen is switched off, an empty level is
                                // loaded and canedit allows E and F. inmenu records that the
                                // editor was opened from here, which makes the pause menu's return
                                // option offer to save.
                                case 2:
                                    if (this.graphics.IsFullScreen)
                                    {
                                        this.graphics.ToggleFullScreen();
                                    }
                                    this.canedit = true;
                                    this.canmp3fade = true;
                                    this.fadevalue = 125;
                                    this.loadlevel(@"content/levels/null.txt");
                                    this.editor = true;
                                    this.mainmenu = false;
                                    this.canombr = true;
                                    this.inmenu = true;
                                    break;

                                // alonet mode: alonetactive is set before alonet is called, and
                                // from then on reaching the end planet loads a random level
                                // through the check at the start of this method.
                                case 3:
                                    this.mp3fade(9900);
                                    this.alonetactive = true;
                                    this.alonet();
                                    this.editor = false;
                                    this.canedit = false;
                                    this.mainmenu = false;
                                    this.cancontrol = true;
                                    this.canombr = true;
                                    break;

                                case 4:
                                    base.Exit();
                                    break;
                            }
                        }
                    }
                    // Outside the main menu, Escape pauses and pauses the music; the pause menu
                    // block handles input from the next frame.
                    if (keyboard.IsKeyDown(Keys.Escape) && !this.mainmenu)
                    {
                        this.pause = true;
                        this.mp3pause();
                    }
                    // B cycles the weather type for every drop through 0, 1, 2 and loads the
                    // matching texture. For type 0 it also sets mod 1 on every drop, which the
                    // drop loop needs before it moves them. editi is the frame counter it waits
                    // on, shared with the editor keys.
                    if (((keyboard.IsKeyDown(Keys.B) && (this.editi > 15)) && !this.form.Visible))
                    {
                        this.editi = 0;
                        this.tempselect++;
                        if (this.tempselect > 2)
                        {
                            this.tempselect = 0;
                        }
                        for (int idx = 0; idx < this.meteo.Length; idx++)
                        {
                            this.meteo[idx].type = this.tempselect;
                        }
                        if (this.tempselect == 0)
                        {
                            for (int idx = 0; idx < this.meteo.Length; idx++)
                            {
                                this.meteo[idx].mod = 1;
                            }
                            this.wheater = base.Content.Load<Texture2D>(@"graphics\rain");
                        }
                        if (this.tempselect == 1)
                        {
                            this.wheater = base.Content.Load<Texture2D>(@"graphics\snow");
                        }
                        if (this.tempselect == 5)
                        {
                            this.wheater = base.Content.Load<Texture2D>(@"graphics\terra");
                        }
                    }
                    // E enters the editor only when canedit is set, no event form is open and the
                    // editor is not already on. It restores zoom 1, resets timeidle and calls
                    // mp3fade(15).
                    if (keyboard.IsKeyDown(Keys.E) && ((!this.form.Visible && !this.editor) && this.canedit))
                    {
                        this.canmp3fade = true;
                        this.mp3fade(15);
                        this.cancontrol = true;
                        this.editor = true;
                        this.timeidle = 0;
                        this.zoom = 1f;
                    }
                    // F leaves the editor to play-test. Parallax is rebuilt as on death, control
                    // and orbiting are re-enabled, and framestep restarts at 0, so an evend left
                    // from an earlier run keeps events blocked until framestep passes it again.
                    if (keyboard.IsKeyDown(Keys.F) && (!this.form.Visible && this.editor))
                    {
                        this.diffx = 0f;
                        this.diffy = 0f;
                        this.px = new parallax[250];
                        for (int idx = 0; idx < this.px.Length; idx++)
                        {
                            this.px[idx] = new parallax();
                            this.px[idx].position.X = this.rnd.Next(this.larg);
                            this.px[idx].position.Y = this.rnd.Next(this.alt);
                            if ((idx % 2) == 0)
                            {
                                this.px[idx].mult = 0.2f;
                            }
                            if ((idx % 3) == 0)
                            {
                                this.px[idx].mult = 0.35f;
                            }
                            if ((idx % 5) == 0)
                            {
                                this.px[idx].mult = 0.5f;
                            }
                        }
                        this.framestep = 0;
                        this.cancontrol = true;
                        this.rotplanet = true;
                        this.editor = false;
                        this.diffx = 0f;
                        this.diffy = 0f;
                    }
                    // Editor cursor speed per frame: 1 px with LeftControl, 20 px with LeftShift,
                    // 5 px otherwise. With both held, Shift wins because it is checked after
                    // Control.
                    if (keyboard.IsKeyDown(Keys.LeftControl))
                    {
                        this.editvel = 1;
                    }
                    if (keyboard.IsKeyDown(Keys.LeftShift))
                    {
                        this.editvel = 20;
                    }
                    if (!keyboard.IsKeyDown(Keys.LeftShift) && !keyboard.IsKeyDown(Keys.LeftControl))
                    {
                        this.editvel = 5;
                    }
                    // While canmp3fade is on, mp3fade runs every frame with fadevalue. The editor
                    // menu entry sets fadevalue to 125, and event type 19 sets it from the event
                    // text.
                    if (this.canmp3fade)
                    {
                        this.mp3fade(this.fadevalue);
                    }
                    // Editor-only section. Most placements and tool switches wait for editi > 30
                    // and reset it when they act; editi is incremented once near the end of this
                    // section.
                    if (this.editor)
                    {
                        // NumPad7 moves the dead zone up by 50 (smaller Y) only while it is above
                        // 406, so it stops between 356 and 406: from 500 it goes to 450, then 400,
                        // then stops. NumPad1 moves it down by 50 per frame with no limit.
                        if (keyboard.IsKeyDown(Keys.NumPad7))
                        {
                            if (this.thedeadzone.Y > 406f)
                            {
                                this.thedeadzone.Y -= 50f;
                            }
                        }
                        if (keyboard.IsKeyDown(Keys.NumPad1))
                        {
                            this.thedeadzone.Y += 50f;
                        }
                        // X, C and V select tools 9, 10 and 11 and move riqposition to a fixed
                        // point on the row at alt - 30. Only X waits for editi > 30, and none of
                        // the three resets editi.
                        if (keyboard.IsKeyDown(Keys.X) && !this.form.Visible)
                        {
                            if (this.editi > 30)
                            {
                                this.selected = 9;
                                this.riqposition = new Vector2(57f, this.alt - 30);
                            }
                        }
                        if (keyboard.IsKeyDown(Keys.C) && !this.form.Visible)
                        {
                            this.selected = 10;
                            this.riqposition = new Vector2(111f, this.alt - 30);
                        }
                        if (keyboard.IsKeyDown(Keys.V) && !this.form.Visible)
                        {
                            this.selected = 11;
                            this.riqposition = new Vector2(162f, this.alt - 30);
                        }
                        // canci is a separate frame counter for cycling the delete category with +
                        // and -.
                        this.canci++;
                        // Tools 7, 8 and 9 set startposition, endposition or positioncheck to the
                        // position of the planet under pgposition, tested against its 256x256 box.
                        // Only planets of type 0 are accepted; any other type shows an error. This
                        // wait is 60 frames instead of the usual 30.
                        if ((this.selected == 7) || ((this.selected == 8) || (this.selected == 9)))
                        {
                            for (int idx = 0; idx < this.planets.Length; idx++)
                            {
                                if (((this.pgposition.X > this.planets[idx].position.X) && (this.pgposition.X < (this.planets[idx].position.X + 256f))) && ((this.pgposition.Y > this.planets[idx].position.Y) && (this.pgposition.Y < (this.planets[idx].position.Y + 256f))))
                                {
                                    if (keyboard.IsKeyDown(Keys.Space) && !this.form.Visible)
                                    {
                                        if (this.editi > 60)
                                        {
                                            if (this.planets[idx].type == 0)
                                            {
                                                this.editi = 0;
                                                if (this.selected == 7)
                                                {
                                                    this.startposition = this.planets[idx].position;
                                                }
                                                if (this.selected == 8)
                                                {
                                                    this.endposition = this.planets[idx].position;
                                                }
                                                if (this.selected == 9)
                                                {
                                                    this.positioncheck = this.planets[idx].position;
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show("Planet type must be 0", "alone editor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Tool 5 deletes. cancselected chooses what Space removes: 0 planets, 1
                        // stars, 2 wind areas, 3 animations, 4 obstacles, 5 secrets. + and - cycle
                        // it through 0..5, at most once every 31 frames of canci.
                        if (this.selected == 5)
                        {
                            if (keyboard.IsKeyDown(Keys.OemPlus))
                            {
                                if (this.canci > 30)
                                {
                                    this.canci = 0;
                                    this.cancselected++;
                                    if (this.cancselected > 5)
                                    {
                                        this.cancselected = 0;
                                    }
                                }
                            }
                            if (keyboard.IsKeyDown(Keys.OemMinus))
                            {
                                if (this.canci > 30)
                                {
                                    this.canci = 0;
                                    this.cancselected--;
                                    if (this.cancselected < 0)
                                    {
                                        this.cancselected = 5;
                                    }
                                }
                            }
                            // A secret under pgposition (two 32x32 boxes passed to reccoll) is
                            // removed by copying all but the last entry and then shifting the
                            // entries after it down one. For example, with four secrets and index
                            // 1 deleted, slots 0, 1 and 2 are copied, then slots 1 and 2 take old
                            // entries 2 and 3. countsecret drops so the found message uses the new
                            // total.
                            if (this.segreti.Length != 0)
                            {
                                for (int idx = 0; idx < this.segreti.Length; idx++)
                                {
                                    if (gameLib.gmLib.reccoll((int) this.pgposition.X, (int) this.pgposition.Y, 32, 32, (int) this.segreti[idx].position.X, (int) this.segreti[idx].position.Y, 32, 32))
                                    {
                                        if (keyboard.IsKeyDown(Keys.Space) && !this.form.Visible)
                                        {
                                            if (this.editi > 30)
                                            {
                                                if (this.cancselected == 5)
                                                {
                                                    this.editi = 0;
                                                    this.tempsecret = this.segreti;
                                                    this.segreti = new secret[this.segreti.Length - 1];
                                                    for (int copyIdx = 0; copyIdx < this.segreti.Length; copyIdx++)
                                                    {
                                                        this.segreti[copyIdx] = new secret();
                                                        this.segreti[copyIdx] = this.tempsecret[copyIdx];
                                                    }
                                                    for (int shiftIdx = idx; shiftIdx < this.segreti.Length; shiftIdx++)
                                                    {
                                                        this.segreti[shiftIdx] = this.tempsecret[shiftIdx + 1];
                                                    }
                                                    this.countsecret--;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Deleting a planet uses the same copy-and-shift and trims
                            // planetdependencies in step. If the planet has a rotindex, that
                            // indexed planet's dependency count is lowered first, while the old
                            // indices still hold. Entries are rebuilt field by field with visible
                            // true and radius 128. Later planets move down one index, which
                            // changes what a stored rotindex or grass planetindex refers to.
                            if (this.planets.Length != 0)
                            {
                                for (int idx = 0; idx < this.planets.Length; idx++)
                                {
                                    if (((this.pgposition.X > this.planets[idx].position.X) && (this.pgposition.X < (this.planets[idx].position.X + 256f))) && ((this.pgposition.Y > this.planets[idx].position.Y) && (this.pgposition.Y < (this.planets[idx].position.Y + 256f))))
                                    {
                                        if (keyboard.IsKeyDown(Keys.Space) && !this.form.Visible)
                                        {
                                            if (this.editi > 30)
                                            {
                                                if (this.cancselected == 0)
                                                {
                                                    this.tempplanets = this.planets;
                                                    if (this.planets[idx].rotindex != -1)
                                                    {
                                                        this.planetdependencies[this.planets[idx].rotindex]--;
                                                    }
                                                    this.tempplanetdependencies = this.planetdependencies;
                                                    this.planetdependencies = new int[this.planetdependencies.Length - 1];
                                                    this.planets = new planetsobj[this.planets.Length - 1];
                                                    for (int copyIdx = 0; copyIdx < this.planets.Length; copyIdx++)
                                                    {
                                                        this.planetdependencies[copyIdx] = 0;
                                                        this.planetdependencies[copyIdx] = this.tempplanetdependencies[copyIdx];
                                                        this.planets[copyIdx] = new planetsobj();
                                                        this.planets[copyIdx].position = this.tempplanets[copyIdx].position;
                                                        this.planets[copyIdx].visible = true;
                                                        this.planets[copyIdx].radius = 128;
                                                        this.planets[copyIdx].type = this.tempplanets[copyIdx].type;
                                                        this.planets[copyIdx].vel = this.tempplanets[copyIdx].vel;
                                                        this.planets[copyIdx].originalposition = this.tempplanets[copyIdx].originalposition;
                                                        this.planets[copyIdx].dir = this.tempplanets[copyIdx].dir;
                                                        this.planets[copyIdx].rotation = this.tempplanets[copyIdx].rotation;
                                                        this.planets[copyIdx].rotpoint = this.tempplanets[copyIdx].rotpoint;
                                                        this.planets[copyIdx].rotindex = this.tempplanets[copyIdx].rotindex;
                                                    }
                                                    for (int shiftIdx = idx; shiftIdx < this.planets.Length; shiftIdx++)
                                                    {
                                                        this.planetdependencies[shiftIdx] = this.tempplanetdependencies[shiftIdx + 1];
                                                        this.planets[shiftIdx].position = this.tempplanets[shiftIdx + 1].position;
                                                        this.planets[shiftIdx].visible = true;
                                                        this.planets[shiftIdx].radius = 128;
                                                        this.planets[shiftIdx].type = this.tempplanets[shiftIdx + 1].type;
                                                        this.planets[shiftIdx].vel = this.tempplanets[shiftIdx + 1].vel;
                                                        this.planets[shiftIdx].originalposition = this.tempplanets[shiftIdx + 1].originalposition;
                                                        this.planets[shiftIdx].dir = this.tempplanets[shiftIdx + 1].dir;
                                                        this.planets[shiftIdx].rotation = this.tempplanets[shiftIdx + 1].rotation;
                                                        this.planets[shiftIdx].rotindex = this.tempplanets[shiftIdx + 1].rotindex;
                                                        this.planets[shiftIdx].rotpoint = this.tempplanets[shiftIdx + 1].rotpoint;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Stars are hit-tested with an 18x18 box here and removed the same
                            // way; only position is carried over into the rebuilt entries.
                            if (this.stars.Length != 0)
                            {
                                for (int idx = 0; idx < this.stars.Length; idx++)
                                {
                                    if (((this.pgposition.X > this.stars[idx].position.X) && (this.pgposition.X < (this.stars[idx].position.X + 18f))) && ((this.pgposition.Y > this.stars[idx].position.Y) && (this.pgposition.Y < (this.stars[idx].position.Y + 18f))))
                                    {
                                        if (keyboard.IsKeyDown(Keys.Space) && !this.form.Visible)
                                        {
                                            if (this.editi > 30)
                                            {
                                                if (this.cancselected == 1)
                                                {
                                                    this.starstemp = this.stars;
                                                    this.stars = new pianetini[this.stars.Length - 1];
                                                    for (int copyIdx = 0; copyIdx < this.stars.Length; copyIdx++)
                                                    {
                                                        this.stars[copyIdx] = new pianetini();
                                                        this.stars[copyIdx].position = this.starstemp[copyIdx].position;
                                                    }
                                                    for (int shiftIdx = idx; shiftIdx < this.stars.Length; shiftIdx++)
                                                    {
                                                        this.stars[shiftIdx].position = this.starstemp[shiftIdx + 1].position;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Animations are hit-tested 32 px wide and as tall as their sprite.
                            // Removal keeps the surviving objects by reference.
                            if (this.anim.Length != 0)
                            {
                                for (int idx = 0; idx < this.anim.Length; idx++)
                                {
                                    if (((this.pgposition.X > this.anim[idx].position.X) && (this.pgposition.X < (this.anim[idx].position.X + 32f))) && ((this.pgposition.Y > this.anim[idx].position.Y) && (this.pgposition.Y < (this.anim[idx].position.Y + this.anim[idx].sprite.Height))))
                                    {
                                        if (keyboard.IsKeyDown(Keys.Space) && !this.form.Visible)
                                        {
                                            if (this.editi > 30)
                                            {
                                                if (this.cancselected == 3)
                                                {
                                                    this.animtemp = this.anim;
                                                    this.anim = new animobj[this.anim.Length - 1];
                                                    for (int copyIdx = 0; copyIdx < this.anim.Length; copyIdx++)
                                                    {
                                                        this.anim[copyIdx] = new animobj();
                                                        this.anim[copyIdx] = this.animtemp[copyIdx];
                                                    }
                                                    for (int shiftIdx = idx; shiftIdx < this.anim.Length; shiftIdx++)
                                                    {
                                                        this.anim[shiftIdx] = this.animtemp[shiftIdx + 1];
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Wind areas are hit-tested against their own size. Removal keeps the
                            // surviving objects by reference.
                            if (this.wind.Length != 0)
                            {
                                for (int idx = 0; idx < this.wind.Length; idx++)
                                {
                                    if (((this.pgposition.X > this.wind[idx].position.X) && (this.pgposition.X < (this.wind[idx].position.X + this.wind[idx].size.X))) && ((this.pgposition.Y > this.wind[idx].position.Y) && (this.pgposition.Y < (this.wind[idx].position.Y + this.wind[idx].size.Y))))
                                    {
                                        if (keyboard.IsKeyDown(Keys.Space) && !this.form.Visible)
                                        {
                                            if (this.editi > 30)
                                            {
                                                if (this.cancselected == 2)
                                                {
                                                    this.windtemp = this.wind;
                                                    this.wind = new windobj[this.wind.Length - 1];
                                                    for (int copyIdx = 0; copyIdx < this.wind.Length; copyIdx++)
                                                    {
                                                        this.wind[copyIdx] = new windobj();
                                                        this.wind[copyIdx] = this.windtemp[copyIdx];
                                                    }
                                                    for (int shiftIdx = idx; shiftIdx < this.wind.Length; shiftIdx++)
                                                    {
                                                        this.wind[shiftIdx] = this.windtemp[shiftIdx + 1];
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Obstacles are hit-tested with a 32x32 box. Removing one shifts later
                            // obstacles down one index, which changes which obstacle a type 1
                            // obstacle's temp[0] index points at.
                            if (this.obstacles.Length != 0)
                            {
                                for (int idx = 0; idx < this.obstacles.Length; idx++)
                                {
                                    if (((this.pgposition.X > this.obstacles[idx].position.X) && (this.pgposition.X < (this.obstacles[idx].position.X + 32f))) && ((this.pgposition.Y > this.obstacles[idx].position.Y) && (this.pgposition.Y < (this.obstacles[idx].position.Y + 32f))))
                                    {
                                        if (keyboard.IsKeyDown(Keys.Space) && !this.form.Visible)
                                        {
                                            if (this.editi > 30)
                                            {
                                                if (this.cancselected == 4)
                                                {
                                                    this.obstacletemp = this.obstacles;
                                                    this.obstacles = new obstacle[this.obstacles.Length - 1];
                                                    for (int copyIdx = 0; copyIdx < this.obstacles.Length; copyIdx++)
                                                    {
                                                        this.obstacles[copyIdx] = new obstacle();
                                                        this.obstacles[copyIdx] = this.obstacletemp[copyIdx];
                                                    }
                                                    for (int shiftIdx = idx; shiftIdx < this.obstacles.Length; shiftIdx++)
                                                    {
                                                        this.obstacles[shiftIdx] = this.obstacletemp[shiftIdx + 1];
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Z steps the background through backstring, wraps to index 0 after the
                        // last entry and loads the texture through the content manager.
                        if (keyboard.IsKeyDown(Keys.Z) && !this.form.Visible)
                        {
                            if (this.editi > 30)
                            {
                                this.backint++;
                                if (this.backint > (this.backstring.Length - 1))
                                {
                                    this.backint = 0;
                                }
                                this.background = base.Content.Load<Texture2D>(this.backstring[this.backint]);
                                this.editi = 0;
                            }
                        }
                        // F1 selects planet placement and resets planettype to 0. F2 to F6, F8 and
                        // F9 select tools 1 to 5, 7 and 8 and move riqposition along the top row
                        // in steps of about 54.
                        if (keyboard.IsKeyDown(Keys.F1))
                        {
                            this.selected = 0;
                            this.planettype = 0;
                            this.riqposition = new Vector2(3f, 2f);
                        }
                        if (keyboard.IsKeyDown(Keys.F2))
                        {
                            this.riqposition = new Vector2(57f, 2f);
                            this.selected = 1;
                        }
                        if (keyboard.IsKeyDown(Keys.F3))
                        {
                            this.riqposition = new Vector2(111f, 2f);
                            this.selected = 2;
                        }
                        // F4 asks for a png or dds image and loads it from disk as the sprite for
                        // the next animation placed. The last path segment is kept in animname,
                        // and a file with the same name plus .dat next to it sets tempwholeimage.
                        // Cancelling leaves the selected tool unchanged.
                        if (keyboard.IsKeyDown(Keys.F4))
                        {
                            this.riqposition = new Vector2(165f, 2f);
                            this.tempwholeimage = false;
                            this.open.Filter = "png (*.png)|*.png|dds (*.dds)|*.dds";
                            if (this.open.ShowDialog() == DialogResult.Cancel)
                            {
                                MessageBox.Show("no file selected");
                            }
                            else
                            {
                                this.selected = 3;
                                this.tempanim = Texture2D.FromFile(base.GraphicsDevice, this.open.FileName);
                                Directory.SetCurrentDirectory(Application.StartupPath);
                                this.animname = this.open.FileName.Split('\\', '/');
                                if (File.Exists(this.open.FileName + ".dat"))
                                {
                                    this.tempwholeimage = true;
                                }
                            }
                        }
                        if (keyboard.IsKeyDown(Keys.F5))
                        {
                            this.riqposition = new Vector2(219f, 2f);
                            this.selected = 4;
                        }
                        if (keyboard.IsKeyDown(Keys.F6))
                        {
                            this.riqposition = new Vector2(273f, 2f);
                            this.selected = 5;
                        }
                        if (keyboard.IsKeyDown(Keys.F8))
                        {
                            this.riqposition = new Vector2(381f, 2f);
                            this.selected = 7;
                        }
                        if (keyboard.IsKeyDown(Keys.F9))
                        {
                            this.riqposition = new Vector2(434f, 2f);
                            this.selected = 8;
                        }
                        // F10 offers to save, then loads content/levels/null.txt to start an empty
                        // level; the reset happens whether or not the level was saved. This save
                        // dialog keeps whichever filter it was last given.
                        if (keyboard.IsKeyDown(Keys.F10))
                        {
                            DialogResult result2 = MessageBox.Show("Would you save your level before reset?", "Alone", MessageBoxButtons.YesNo);
                            if (result2 == DialogResult.Yes && this.save.ShowDialog() != DialogResult.Cancel)
                            {
                                this.savelevel(this.save.FileName);
                                Directory.SetCurrentDirectory(Application.StartupPath);
                            }
                            this.loadlevel(@"content/levels/null.txt");
                        }
                        // F11 loads a level chosen in a txt dialog. The working directory is
                        // restored whether or not a file was chosen.
                        if (keyboard.IsKeyDown(Keys.F11))
                        {
                            this.open.Filter = "txt (*.txt)|*.txt";
                            if (this.open.ShowDialog() == DialogResult.Cancel)
                            {
                                MessageBox.Show("No file selected");
                            }
                            else
                            {
                                this.loadlevel(this.open.FileName);
                            }
                            Directory.SetCurrentDirectory(Application.StartupPath);
                        }
                        // F7 cycles rendertype2 through 1..7, one step per 31 frames. Event type
                        // 11 can set it to any value taken from its text.
                        if (keyboard.IsKeyDown(Keys.F7))
                        {
                            if (this.editi > 30)
                            {
                                this.rendertype2++;
                                if (this.rendertype2 > 7)
                                {
                                    this.rendertype2 = 1;
                                }
                                this.editi = 0;
                            }
                        }
                        // F12 saves the current level to a chosen txt file.
                        if (keyboard.IsKeyDown(Keys.F12))
                        {
                            this.save.Filter = "txt (*.txt)|*.txt";
                            if (this.save.ShowDialog() == DialogResult.Cancel)
                            {
                                MessageBox.Show("File not saved");
                            }
                            else
                            {
                                this.savelevel(this.save.FileName);
                                Directory.SetCurrentDirectory(Application.StartupPath);
                            }
                        }
                        // With the animation tool, + and - turn rotanimtemp by 0.5 per frame, and
                        // P and L change changeframetemp per frame, keeping it at 1 or more. Both
                        // are stored in the next animation placed, as rotation and updateframe.
                        if (this.selected == 3)
                        {
                            if (keyboard.IsKeyDown(Keys.OemPlus))
                            {
                                this.rotanimtemp += 0.5f;
                            }
                            if (keyboard.IsKeyDown(Keys.OemMinus))
                            {
                                this.rotanimtemp -= 0.5f;
                            }
                            if (keyboard.IsKeyDown(Keys.P))
                            {
                                this.changeframetemp++;
                            }
                            if (keyboard.IsKeyDown(Keys.L))
                            {
                                if (this.changeframetemp > 1)
                                {
                                    this.changeframetemp--;
                                }
                            }
                        }
                        // In the editor the physics flags are cleared every frame, so gravity,
                        // jumps, flight and ombr never move the cursor.
                        this.gravity = false;
                        this.jump = false;
                        this.fly = false;
                        this.ombr = false;
                        this.canwind++;
                        // Backspace records windstart. The first Space press with the wind tool
                        // sets it too, so this lets the start corner be moved.
                        if (keyboard.IsKeyDown(Keys.Back))
                        {
                            this.windstart = this.pgposition;
                        }
                        // Extra controls for planet type 7, read only with the planet tool after
                        // editi > 30. D flips tempplandir, P and L change tempdistpoint, and O
                        // picks the planet under pgposition as tempplanetindex. All three go into
                        // the next planet placed (as dir, dist and rotindex) and are reset
                        // afterwards.
                        if (((this.selected == 0) && (this.editi > 30)) && (this.planettype == 7))
                        {
                            if (keyboard.IsKeyDown(Keys.D))
                            {
                                this.editi = 0;
                                this.tempplandir *= -1;
                            }
                            if (keyboard.IsKeyDown(Keys.P))
                            {
                                this.tempdistpoint++;
                            }
                            if (keyboard.IsKeyDown(Keys.L))
                            {
                                this.tempdistpoint--;
                            }
                            // O is read only while no planet is picked (index -1). The first hit
                            // is taken, the loop stops, and the choice holds until the next
                            // placement.
                            if (this.tempplanetindex == -1)
                            {
                                for (int idx = 0; idx < this.planets.Length; idx++)
                                {
                                    if (((this.pgposition.X > this.planets[idx].position.X) && (this.pgposition.X < (this.planets[idx].position.X + 256f))) && ((this.pgposition.Y > this.planets[idx].position.Y) && (this.pgposition.Y < (this.planets[idx].position.Y + 256f))))
                                    {
                                        if (keyboard.IsKeyDown(Keys.O) && !this.form.Visible)
                                        {
                                            this.editi = 0;
                                            this.tempplanetindex = idx;
                                            MessageBox.Show("Planet selected");
                                            break;
                                        }
                                    }
                                }
                            }
                            // Backspace also stores temprotpoint here; placing a planet sets it
                            // back to Vector2.Zero.
                            if (keyboard.IsKeyDown(Keys.Back))
                            {
                                this.temprotpoint = this.pgposition;
                                this.editi = 0;
                            }
                            if (keyboard.IsKeyDown(Keys.Enter) && (this.temprotpoint != Vector2.Zero))
                            {
                                this.editi = 0;
                            }
                            if (keyboard.IsKeyDown(Keys.Enter) && (this.tempplanetindex > -1))
                            {
                                this.editi = 0;
                            }
                        }
                        // A and S change tempplanetvel by 0.1 per frame. The checks that follow
                        // leave it at no less than 1.
                        if (keyboard.IsKeyDown(Keys.A))
                        {
                            this.tempplanetvel -= 0.1f;
                        }
                        if (keyboard.IsKeyDown(Keys.S))
                        {
                            this.tempplanetvel += 0.1f;
                        }
                        if (this.tempplanetvel < 0.1f)
                        {
                            this.tempplanetvel = 0.1f;
                        }
                        if (this.tempplanetvel < 1f)
                        {
                            this.tempplanetvel = 1f;
                        }
                        // With the planet tool, + and - step planettype through 0..7, wrapping
                        // both ways, one step per 31 frames.
                        if ((this.selected == 0) && (this.editi > 30))
                        {
                            if (keyboard.IsKeyDown(Keys.OemPlus))
                            {
                                this.editi = 0;
                                this.planettype++;
                            }
                            if (keyboard.IsKeyDown(Keys.OemMinus))
                            {
                                this.editi = 0;
                                this.planettype--;
                            }
                            if (this.planettype < 0)
                            {
                                this.planettype = 7;
                            }
                            if (this.planettype > 7)
                            {
                                this.planettype = 0;
                            }
                        }
                        // Space places the selected kind of object at pgposition, at most once per
                        // 31 frames. Each case grows its array by one, copies the old entries and
                        // fills in the new last one.
                        if (this.editi > 30)
                        {
                            if (keyboard.IsKeyDown(Keys.Space) && !this.form.Visible)
                            {
                                switch (this.selected)
                                {
                                    case 0:
                                        // Planet placement is refused if any planet is closer than
                                        // 300. Both points get +128, so the test is just the
                                        // distance between top-left corners. For example, a planet
                                        // at (0,0) blocks a placement at (200,200), about 283
                                        // away, but not at (300,0), exactly 300 away.
                                        this.nearplanet = 0;
                                        foreach (planetsobj other in this.planets)
                                        {
                                            if (Vector2.Distance(new Vector2(other.position.X + 128f, other.position.Y + 128f), new Vector2(this.pgposition.X + 128f, this.pgposition.Y + 128f)) < 300f)
                                            {
                                                this.nearplanet++;
                                            }
                                        }
                                        if (this.nearplanet != 0)
                                        {
                                            MessageBox.Show("Cannot create new planet", "Alone editor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }
                                        else
                                        {
                                            // The new planet gets radius 128, a random num from 1
                                            // to 31999, and the pending orbit settings: rotpoint
                                            // at pgposition, rotindex from O (or -1), dir, dist,
                                            // rotation from prevrottemp, and vel. Those settings
                                            // are then reset (dir -1, index -1, distance 0, vel
                                            // 0.5), and planetdependencies gains one entry set to
                                            // 0.
                                            this.editi = 0;
                                            this.tempplanets = this.planets;
                                            this.planets = new planetsobj[this.tempplanets.Length + 1];
                                            this.tempplanetdependencies = this.planetdependencies;
                                            this.planetdependencies = new int[this.tempplanetdependencies.Length + 1];
                                            for (int idx = 0; idx < this.tempplanets.Length; idx++)
                                            {
                                                this.planets[idx] = new planetsobj();
                                                this.planets[idx].position = this.tempplanets[idx].position;
                                                this.planets[idx].visible = this.tempplanets[idx].visible;
                                                this.planets[idx].radius = this.tempplanets[idx].radius;
                                                this.planets[idx].originalposition = this.tempplanets[idx].originalposition;
                                                this.planets[idx].type = this.tempplanets[idx].type;
                                                this.planets[idx].dist = this.tempplanets[idx].dist;
                                                this.planets[idx].rotpoint = this.tempplanets[idx].rotpoint;
                                                this.planets[idx].rotindex = this.tempplanets[idx].rotindex;
                                                this.planets[idx].dir = this.tempplanets[idx].dir;
                                                this.planets[idx].rotation = this.tempplanets[idx].rotation;
                                                this.planets[idx].vel = this.tempplanets[idx].vel;
                                                this.planets[idx].num = this.tempplanets[idx].num;
                                            }
                                            this.planets[this.planets.Length - 1] = new planetsobj();
                                            this.planets[this.planets.Length - 1].position = this.pgposition;
                                            this.planets[this.planets.Length - 1].visible = true;
                                            this.planets[this.planets.Length - 1].radius = 128;
                                            this.planets[this.planets.Length - 1].originalposition = this.planets[this.planets.Length - 1].position;
                                            this.planets[this.planets.Length - 1].num = this.rnd.Next(1, 32000);
                                            this.planets[this.planets.Length - 1].type = this.planettype;
                                            this.planets[this.planets.Length - 1].dist = this.tempdistpoint;
                                            this.planets[this.planets.Length - 1].rotindex = this.tempplanetindex;
                                            this.planets[this.planets.Length - 1].rotpoint = this.pgposition;
                                            this.planets[this.planets.Length - 1].dir = this.tempplandir;
                                            this.planets[this.planets.Length - 1].rotation = this.prevrottemp;
                                            this.planets[this.planets.Length - 1].vel = this.tempplanetvel;
                                            this.temprotpoint = Vector2.Zero;
                                            this.tempplandir = -1;
                                            this.tempplanetindex = -1;
                                            this.tempdistpoint = 0;
                                            this.tempplanetvel = 0.5f;
                                            for (int idx = 0; idx < this.tempplanetdependencies.Length; idx++)
                                            {
                                                this.planetdependencies[idx] = 0;
                                                this.planetdependencies[idx] = this.tempplanetdependencies[idx];
                                            }
                                            this.planetdependencies[this.planetdependencies.Length - 1] = 0;
                                            this.planetdependencies[this.planetdependencies.Length - 1] = 0;
                                        }
                                        break;

                                    // Stars keep position and visible, and the new one is visible.
                                    case 1:
                                        this.editi = 0;
                                        this.starstemp = this.stars;
                                        this.stars = new pianetini[this.stars.Length + 1];
                                        for (int idx = 0; idx < this.starstemp.Length; idx++)
                                        {
                                            this.stars[idx] = new pianetini();
                                            this.stars[idx].position = this.starstemp[idx].position;
                                            this.stars[idx].visible = this.starstemp[idx].visible;
                                        }
                                        this.stars[this.stars.Length - 1] = new pianetini();
                                        this.stars[this.stars.Length - 1].position = this.pgposition;
                                        this.stars[this.stars.Length - 1].visible = true;
                                        break;

                                    // A wind area needs two Space presses, each also requiring
                                    // canwind > 30. The first records windstart and enters
                                    // windmode; the second builds the area. position takes the
                                    // corner with the smaller X, size is the absolute difference
                                    // on each axis, and right is 1 when the second corner lies to
                                    // the right. Example: start (100,50) and end (300,200) give
                                    // position (100,50), size (200,150), right 1; the reverse
                                    // order gives the same box with right 0.
                                    case 2:
                                        this.editi = 0;
                                        if (this.canwind > 30)
                                        {
                                            if (!this.windmode)
                                            {
                                                this.windstart = this.pgposition;
                                                this.windmode = true;
                                                this.canwind = 0;
                                            }
                                            else
                                            {
                                                this.windmode = false;
                                                this.canwind = 0;
                                                this.windtemp = this.wind;
                                                this.wind = new windobj[this.wind.Length + 1];
                                                for (int idx = 0; idx < this.windtemp.Length; idx++)
                                                {
                                                    this.wind[idx] = new windobj();
                                                    this.wind[idx].position = this.windtemp[idx].position;
                                                    this.wind[idx].size = this.windtemp[idx].size;
                                                    this.wind[idx].right = this.windtemp[idx].right;
                                                }
                                                this.wind[this.wind.Length - 1] = new windobj();
                                                if (this.windstart.X > this.pgposition.X)
                                                {
                                                    this.wind[this.wind.Length - 1].position = this.pgposition;
                                                    this.wind[this.wind.Length - 1].right = 0;
                                                }
                                                else
                                                {
                                                    this.wind[this.wind.Length - 1].position = this.windstart;
                                                    this.wind[this.wind.Length - 1].right = 1;
                                                }
                                                if ((this.pgposition.X - this.windstart.X) < 0f)
                                                {
                                                    this.wind[this.wind.Length - 1].size.X = (this.pgposition.X - this.windstart.X) * -1f;
                                                }
                                                else
                                                {
                                                    this.wind[this.wind.Length - 1].size.X = this.pgposition.X - this.windstart.X;
                                                }
                                                if ((this.pgposition.Y - this.windstart.Y) < 0f)
                                                {
                                                    this.wind[this.wind.Length - 1].size.Y = (this.pgposition.Y - this.windstart.Y) * -1f;
                                                }
                                                else
                                                {
                                                    this.wind[this.wind.Length - 1].size.Y = this.pgposition.Y - this.windstart.Y;
                                                }
                                            }
                                        }
                                        break;

                                    // The new animation uses the sprite, rotation, frame delay and
                                    // wholeimage flag prepared with F4 and the +/- and P/L keys.
                                    // Its path is content\graphics\anim\ plus the last segment of
                                    // the file chosen with F4.
                                    case 3:
                                        this.editi = 0;
                                        this.animtemp = this.anim;
                                        this.anim = new animobj[this.animtemp.Length + 1];
                                        for (int idx = 0; idx < this.animtemp.Length; idx++)
                                        {
                                            this.anim[idx] = new animobj();
                                            this.anim[idx].sprite = this.animtemp[idx].sprite;
                                            this.anim[idx].rotation = this.animtemp[idx].rotation;
                                            this.anim[idx].updateframe = this.animtemp[idx].updateframe;
                                            this.anim[idx].animation = this.animtemp[idx].animation;
                                            this.anim[idx].animate = this.animtemp[idx].animate;
                                            this.anim[idx].active = this.animtemp[idx].active;
                                            this.anim[idx].position = this.animtemp[idx].position;
                                            this.anim[idx].path = this.animtemp[idx].path;
                                            this.anim[idx].wholeimage = this.animtemp[idx].wholeimage;
                                        }
                                        this.anim[this.anim.Length - 1] = new animobj();
                                        this.anim[this.anim.Length - 1].position = this.pgposition;
                                        this.anim[this.anim.Length - 1].rotation = this.rotanimtemp;
                                        this.anim[this.anim.Length - 1].updateframe = this.changeframetemp;
                                        this.anim[this.anim.Length - 1].animate = true;
                                        this.anim[this.anim.Length - 1].active = true;
                                        this.anim[this.anim.Length - 1].animation = Vector3.Zero;
                                        this.anim[this.anim.Length - 1].sprite = this.tempanim;
                                        this.anim[this.anim.Length - 1].path = @"content\graphics\anim\" + this.animname[this.animname.Length - 1];
                                        this.anim[this.anim.Length - 1].wholeimage = this.tempwholeimage;
                                        break;

                                    // New obstacles get the planspunt.png path, fresh five-slot
                                    // tempfloat and tempint arrays, and stringtemp as temp.
                                    // Existing entries are rebuilt with their position, temp and
                                    // path and new empty arrays.
                                    case 4:
                                        this.editi = 0;
                                        this.obstacletemp = this.obstacles;
                                        this.obstacles = new obstacle[this.obstacles.Length + 1];
                                        for (int idx = 0; idx < this.obstacletemp.Length; idx++)
                                        {
                                            this.obstacles[idx] = new obstacle();
                                            this.obstacles[idx].position = this.obstacletemp[idx].position;
                                            this.obstacles[idx].temp = this.obstacletemp[idx].temp;
                                            this.obstacles[idx].path = this.obstacletemp[idx].path;
                                            this.obstacles[idx].tempfloat = new float[5];
                                            this.obstacles[idx].tempint = new int[5];
                                        }
                                        this.obstacles[this.obstacles.Length - 1] = new obstacle();
                                        this.obstacles[this.obstacles.Length - 1] = this.obstacletemp[0];
                                        this.obstacles[this.obstacles.Length - 1].position = this.pgposition;
                                        this.obstacles[this.obstacles.Length - 1].path = @"content\graphics\OT\planspunt.png";
                                        this.obstacles[this.obstacles.Length - 1].tempfloat = new float[5];
                                        this.obstacles[this.obstacles.Length - 1].tempint = new int[5];
                                        this.obstacles[this.obstacles.Length - 1].temp = this.stringtemp;
                                        break;

                                    // Secrets: the copies get alpha 255 and alpha2 128 again. The
                                    // new secret is active with a random rotation of 0..359, and
                                    // countsecret rises so the found message uses the new total.
                                    case 10:
                                        this.editi = 0;
                                        this.tempsecret = this.segreti;
                                        this.segreti = new secret[this.segreti.Length + 1];
                                        for (int idx = 0; idx < this.tempsecret.Length; idx++)
                                        {
                                            this.segreti[idx] = new secret();
                                            this.segreti[idx].active = this.tempsecret[idx].active;
                                            this.segreti[idx].position = this.tempsecret[idx].position;
                                            this.segreti[idx].alpha = 255;
                                            this.segreti[idx].alpha2 = 128;
                                            this.segreti[idx].rotation = this.tempsecret[idx].rotation;
                                        }
                                        this.segreti[this.segreti.Length - 1] = new secret();
                                        this.segreti[this.segreti.Length - 1].position = this.pgposition;
                                        this.segreti[this.segreti.Length - 1].alpha = 255;
                                        this.segreti[this.segreti.Length - 1].alpha2 = 128;
                                        this.segreti[this.segreti.Length - 1].rotation = this.rnd.Next(360);
                                        this.segreti[this.segreti.Length - 1].active = true;
                                        this.countsecret++;
                                        break;

                                    // mutator entries keep position, dir and simple; the new entry
                                    // gets only a position.
                                    case 11:
                                        this.editi = 0;
                                        this.tempmutator = this.mutator;
                                        this.mutator = new plcobj[this.mutator.Length + 1];
                                        for (int idx = 0; idx < this.tempmutator.Length; idx++)
                                        {
                                            this.mutator[idx] = new plcobj();
                                            this.mutator[idx].position = this.tempmutator[idx].position;
                                            this.mutator[idx].dir = this.tempmutator[idx].dir;
                                            this.mutator[idx].simple = this.tempmutator[idx].simple;
                                        }
                                        this.mutator[this.mutator.Length - 1] = new plcobj();
                                        this.mutator[this.mutator.Length - 1].position = this.pgposition;
                                        break;
                                }
                            }
                        }
                        // editi advances once per editor frame. rotplanet is cleared so the orbit
                        // block does not pull the cursor onto a planet. The arrow keys move
                        // pgposition freely by editvel, and during wind placement windend follows
                        // it.
                        this.editi++;
                        this.rotplanet = false;
                        if (keyboard.IsKeyDown(Keys.Right))
                        {
                            this.pgposition.X += this.editvel;
                        }
                        if (keyboard.IsKeyDown(Keys.Left))
                        {
                            this.pgposition.X -= this.editvel;
                        }
                        if (keyboard.IsKeyDown(Keys.Down))
                        {
                            this.pgposition.Y += this.editvel;
                        }
                        if (keyboard.IsKeyDown(Keys.Up))
                        {
                            this.pgposition.Y -= this.editvel;
                        }
                        if (this.windmode)
                        {
                            this.windend = this.pgposition;
                        }
                    }
                    // NumPad9 and NumPad3 change bloomq by 1 per frame with no bounds.
                    if (keyboard.IsKeyDown(Keys.NumPad9))
                    {
                        this.bloomq++;
                    }
                    if (keyboard.IsKeyDown(Keys.NumPad3))
                    {
                        this.bloomq--;
                    }
                    if (!this.pause)
                    {
                        this.framestep++;
                    }
                    Vector2 cameraPosition = new Vector2(0f, 0f);
                    // The Back button on the first gamepad exits the game.
                    if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                    {
                        base.Exit();
                    }
                    // playerRect is the 32x32 box at pgposition that the star pickups use. It is
                    // taken before this frame's movement.
                    Rectangle playerRect = new Rectangle((int) this.pgposition.X, (int) this.pgposition.Y, 32, 32);
                    // vel grows by 1 per frame while one direction is held and is capped at 560.
                    // It is also the extra distance of positiondot beyond the planet's surface, so
                    // the cap bounds how far out the launch target can lie.
                    if (this.vel > 560f)
                    {
                        this.vel = 560f;
                    }
                    // Secrets turn one step per frame. Outside the editor, coming within 40 of an
                    // active secret collects it: a sound plays, foundsecret rises, and a "found su
                    // count segreti trovati" message runs for 250 frames, with evend pushed 250
                    // frames ahead so no event fires meanwhile. A collected secret fades alpha by
                    // 5, reaching 0 after 51 frames, and alpha2 by 1, reaching 0 after 128.
                    foreach (secret sec in this.segreti)
                    {
                        if (sec.active)
                        {
                            sec.rotation++;
                            if (!this.editor && (Vector2.Distance(this.pgposition, sec.position) < 40f))
                            {
                                sec.active = false;
                                this.Play("bonus");
                                this.evend = this.framestep - 1;
                                this.foundsecret++;
                                this.alphatext = 1;
                                this.text = Convert.ToString(this.foundsecret) + " su " + Convert.ToString(this.countsecret) + " segreti trovati";
                                this.frametext = this.framestep;
                                this.frameendtext = this.framestep + 250;
                                this.evend = this.framestep + 250;
                            }
                        }
                        else
                        {
                            sec.rotation++;
                            if (sec.alpha > 0)
                            {
                                sec.alpha -= 5;
                            }
                            if (sec.alpha2 > 0)
                            {
                                sec.alpha2--;
                            }
                        }
                    }
                    // Entering any wind area while lightq is above 1 sets lightq to 1 and loads
                    // the graphics\pg texture, switching away from the pgfire texture that event
                    // type 22 loads.
                    if (this.wind.Length != 0)
                    {
                        for (int idx = 0; idx < this.wind.Length; idx++)
                        {
                            if (((this.pgposition.Y > this.wind[idx].position.Y) && (this.pgposition.Y < (this.wind[idx].position.Y + this.wind[idx].size.Y))) && (((this.pgposition.X > this.wind[idx].position.X) && (this.pgposition.X < (this.wind[idx].position.X + this.wind[idx].size.X))) && (this.lightq > 1)))
                            {
                                this.lightq = 1;
                                this.pg = base.Content.Load<Texture2D>(@"graphics\pg");
                            }
                        }
                    }
                    // In the ombr state the sequence Z is fixed at 1, vel at 0 and rotation at
                    // -90, and pgposition rises 1.5 px per frame. Delete ends the state once ombri
                    // is past 15, switching to gravity and fly. Frame X cycles 0..3, advancing
                    // every 30 steps of animation.Y.
                    if (this.ombr)
                    {
                        this.animation.Z = 1f;
                        this.ombri++;
                        if (keyboard.IsKeyDown(Keys.Delete) && (this.ombri > 15))
                        {
                            this.prevplanet = new Vector2(5.3295923E+08f, 2.358024E+12f);
                            this.animation.Z = 0f;
                            this.ombr = false;
                            this.gravity = true;
                            this.fly = true;
                            this.ombri = 0;
                        }
                        this.animation.Y++;
                        if ((this.animation.Y % 30f) == 0f)
                        {
                            this.animation.X++;
                            if (this.animation.X > 3f)
                            {
                                this.animation.X = 0f;
                            }
                        }
                        this.zoomt = true;
                        this.vel = 0f;
                        this.pgposition.Y -= 1.5f;
                        this.rotation = -90f;
                        // Inside a wind area, pgposition is pushed 5 px per frame toward the
                        // wind's side (right 0 means left, 1 means right), and ombrelloangle gets
                        // a random tilt of 25 to 49 on that side. Only the first matching area
                        // applies.
                        if (this.wind.Length != 0)
                        {
                            for (int idx = 0; idx < this.wind.Length; idx++)
                            {
                                if (((this.pgposition.Y > this.wind[idx].position.Y) && (this.pgposition.Y < (this.wind[idx].position.Y + this.wind[idx].size.Y))) && ((this.pgposition.X > this.wind[idx].position.X) && (this.pgposition.X < (this.wind[idx].position.X + this.wind[idx].size.X))))
                                {
                                    if (this.wind[idx].right == 0)
                                    {
                                        this.pgposition.X -= 5f;
                                        this.ombrelloangle = -25 - this.rnd.Next(25);
                                        this.moveombr = false;
                                    }
                                    else
                                    {
                                        this.moveombr = false;
                                        this.pgposition.X += 5f;
                                        this.ombrelloangle = 25 + this.rnd.Next(25);
                                    }
                                    break;
                                }
                            }
                        }
                        // The arrow keys nudge pgposition by 1 px only when it lies outside a wind
                        // area on both axes. The loop stops at the first such area, and nothing
                        // moves when the level has no wind areas.
                        if (this.wind.Length != 0)
                        {
                            for (int idx = 0; idx < this.wind.Length; idx++)
                            {
                                if (!((this.pgposition.X > this.wind[idx].position.X) && (this.pgposition.X < (this.wind[idx].position.X + this.wind[idx].size.X))) && !((this.pgposition.Y > this.wind[idx].position.Y) && (this.pgposition.Y < (this.wind[idx].position.Y + this.wind[idx].size.Y))))
                                {
                                    if (keyboard.IsKeyDown(Keys.Right))
                                    {
                                        this.pgposition.X += 1f;
                                        break;
                                    }
                                    if (keyboard.IsKeyDown(Keys.Left))
                                    {
                                        this.pgposition.X -= 1f;
                                        break;
                                    }
                                }
                            }
                        }
                        // calcoll runs only when collisions are not suspended (cantcollide false)
                        // and canplanet is set.
                        if (!this.cantcollide && this.canplanet)
                        {
                            this.calcoll();
                        }
                    }
                    // Walking: holding exactly one of Right or Left turns rotation by 3 per frame
                    // and adds 1 to vel; holding both zeroes vel further down. On the ground (no
                    // ombr, no jump), Z is 0 for Right and 2 for Left, and every fifth step of
                    // animation.Y toggles frame X between 0 and 1. Outside flight and the editor,
                    // that step also plays a step sound and adds smoke.
                    if (this.cancontrol)
                    {
                        if (keyboard.IsKeyDown(Keys.Right) && !keyboard.IsKeyDown(Keys.Left))
                        {
                            this.vel++;
                            this.rotation += 3f;
                            this.timeidle = 0;
                            if (!this.ombr && !this.jump)
                            {
                                this.animation.Z = 0f;
                                this.animation.Y++;
                                if ((this.animation.Y % 5f) == 0f)
                                {
                                    if (!this.fly && !this.editor)
                                    {
                                        this.Play("step");
                                        // The smoke array grows by one on each step. Existing
                                        // puffs are carried over as references, and the new puff
                                        // starts at pgposition with the current rotation; its
                                        // right flag records the walking direction, which sets
                                        // which way it spins.
                                        if (this.smoke.Length > 0)
                                        {
                                            this.smoketemp = this.smoke;
                                            this.smoke = new smokeobj[this.smoketemp.Length + 1];
                                            for (int smokeIdx = 0; smokeIdx < (this.smoke.Length - 1); smokeIdx++)
                                            {
                                                this.smoke[smokeIdx] = new smokeobj();
                                                this.smoke[smokeIdx] = this.smoketemp[smokeIdx];
                                            }
                                        }
                                        else
                                        {
                                            this.smoke = new smokeobj[this.smoke.Length + 1];
                                        }
                                        this.smoke[this.smoke.Length - 1] = new smokeobj();
                                        this.smoke[this.smoke.Length - 1].position = this.pgposition;
                                        this.smoke[this.smoke.Length - 1].rotation = this.rotation;
                                        this.smoke[this.smoke.Length - 1].right = true;
                                    }
                                    this.animation.X++;
                                    if (this.animation.X > 1f)
                                    {
                                        this.animation.X = 0f;
                                    }
                                }
                            }
                            if (!this.ombr)
                            {
                                this.zoomt = false;
                            }
                            // Movement resets timeidle, so the idle pose and slow zoom start only
                            // after 300 frames without an arrow key.
                            if (this.timeidle > 300)
                            {
                                this.timeidle = 0;
                            }
                        }
                        if (keyboard.IsKeyDown(Keys.Left) && !keyboard.IsKeyDown(Keys.Right))
                        {
                            this.vel++;
                            this.rotation -= 3f;
                            this.timeidle = 0;
                            if (!this.ombr && !this.jump)
                            {
                                this.animation.Z = 2f;
                                this.animation.Y++;
                                if ((this.animation.Y % 5f) == 0f)
                                {
                                    if (!this.fly && !this.editor)
                                    {
                                        this.Play("step");
                                        // Same growth as for Right, except the new puff's right
                                        // flag is false.
                                        if (this.smoke.Length > 0)
                                        {
                                            this.smoketemp = this.smoke;
                                            this.smoke = new smokeobj[this.smoketemp.Length + 1];
                                            for (int smokeIdx = 0; smokeIdx < (this.smoke.Length - 1); smokeIdx++)
                                            {
                                                this.smoke[smokeIdx] = new smokeobj();
                                                this.smoke[smokeIdx] = this.smoketemp[smokeIdx];
                                            }
                                        }
                                        else
                                        {
                                            this.smoke = new smokeobj[this.smoke.Length + 1];
                                        }
                                        this.smoke[this.smoke.Length - 1] = new smokeobj();
                                        this.smoke[this.smoke.Length - 1].position = this.pgposition;
                                        this.smoke[this.smoke.Length - 1].rotation = this.rotation;
                                        this.smoke[this.smoke.Length - 1].right = false;
                                    }
                                    this.animation.X++;
                                    if (this.animation.X > 1f)
                                    {
                                        this.animation.X = 0f;
                                    }
                                }
                            }
                            if (!this.ombr)
                            {
                                this.animation.Z = 2f;
                                this.zoomt = false;
                            }
                            if (this.timeidle > 300)
                            {
                                this.timeidle = 0;
                            }
                        }
                    }
                    // At exactly 300 idle frames the idle pose is set (Z 5, frame 0). After that
                    // timeidle keeps counting, and the block below creeps zoom upward by 0.001 per
                    // frame.
                    if (this.timeidle == 300)
                    {
                        this.animation.Z = 5f;
                        this.animation.X = 0f;
                    }
                    // timeidle counts only while orbiting (rotplanet) with no arrow key held. vel
                    // drops to 0 as soon as both keys are released, so building up to a launch
                    // needs a direction held continuously.
                    if ((((!keyboard.IsKeyDown(Keys.Right) && !keyboard.IsKeyDown(Keys.Left)) && this.rotplanet) && !this.pause))
                    {
                        this.timeidle++;
                        this.vel = 0f;
                    }
                    if (keyboard.IsKeyDown(Keys.Left) && keyboard.IsKeyDown(Keys.Right))
                    {
                        this.vel = 0f;
                    }
                    if (this.timeidle > 300)
                    {
                        if (!this.pause)
                        {
                            this.zoom += 0.001f;
                            this.zoomt = true;
                        }
                    }
                    // PageDown zooms out by 0.01 per frame until zoom is 0.02 or less and selects
                    // rendertype 2. Below zoom 0.5, blurvalue also rises by 1 every fifth frame up
                    // to 10, and it is passed to the shader's Z parameter when postprocessing is
                    // on. Without PageDown, any zoom below 3.4 resets rendertype and the blur to
                    // 0.
                    if (keyboard.IsKeyDown(Keys.PageDown))
                    {
                        if (this.zoom < 0.5)
                        {
                            if (this.blurvalue < 10)
                            {
                                if ((this.framestep % 5) == 0)
                                {
                                    this.blurvalue++;
                                }
                            }
                        }
                        if (this.postprocessing > 0)
                        {
                            this.shader.Parameters["Z"].SetValue(this.blurvalue);
                        }
                        this.rendertype = 2;
                        if (this.zoom > 0.02f)
                        {
                            this.zoom -= 0.01f;
                        }
                        if (this.timeidle > 300)
                        {
                            this.timeidle = 0;
                        }
                    }
                    else if (this.zoom < 3.4)
                    {
                        this.rendertype = 0;
                        this.blurvalue = 0;
                        this.shader.Parameters["Z"].SetValue(this.blurvalue);
                    }
                    // Home restores zoom 1 and PageUp adds 0.01 per frame with no upper bound.
                    // Both clear timeidle if it is past 300, which stops the idle zoom creep.
                    if (keyboard.IsKeyDown(Keys.Home))
                    {
                        this.zoom = 1f;
                        if (this.timeidle > 300)
                        {
                            this.timeidle = 0;
                        }
                    }
                    if (keyboard.IsKeyDown(Keys.PageUp))
                    {
                        this.zoom += 0.01f;
                        if (this.timeidle > 300)
                        {
                            this.timeidle = 0;
                        }
                    }
                    // Flight toward positiondot. Delete opens ombr once ombri is past 15 and
                    // canombr allows it, ending flight and re-enabling collisions. Within 32 of
                    // positiondot (no jump, canplanet set, not in the main menu), gravity takes
                    // over. Until then Lerp moves pgposition toward positiondot with factor 0.03,
                    // or movefloat*0.001 when canplanet is off; movefloat 20 gives 0.02.
                    if (this.fly)
                    {
                        if (keyboard.IsKeyDown(Keys.Delete))
                        {
                            if (this.ombri > 15)
                            {
                                if (this.canombr)
                                {
                                    this.prevplanet = new Vector2(5.3295923E+08f, 2.358024E+12f);
                                    this.ombri = 0;
                                    this.ombrelloangle = 0f;
                                    this.gravity = true;
                                    this.ombr = true;
                                    this.fly = false;
                                    this.cantcollide = false;
                                }
                            }
                        }
                        this.ombri++;
                        if ((Vector2.Distance(this.pgposition, this.positiondot) < 32f) && ((!this.jump && this.canplanet) && !this.mainmenu))
                        {
                            this.gravity = true;
                            this.prevplanet = Vector2.Zero;
                        }
                        if (!this.gravity)
                        {
                            if (this.canplanet)
                            {
                                this.pgposition = this.Lerp(this.pgposition, this.positiondot, 0.03f);
                            }
                            else
                            {
                                this.pgposition = this.Lerp(this.pgposition, this.positiondot, this.movefloat * 0.001f);
                            }
                        }
                        if (!this.cantcollide && this.canplanet)
                        {
                            this.calcoll();
                        }
                    }
                    // Touching an obstacle (two 32x32 boxes passed to reccoll) outside the editor
                    // triggers the same respawn as falling past the dead zone.
                    foreach (obstacle obs in this.obstacles)
                    {
                        if (gameLib.gmLib.reccoll((int) this.pgposition.X, (int) this.pgposition.Y, 32, 32, (int) obs.position.X, (int) obs.position.Y, 32, 32))
                        {
                            if (!this.editor)
                            {
                                if (this.cancheck)
                                {
                                    this.pgposition = this.positioncheck;
                                    this.gplanet = this.positioncheck;
                                    this.deadalpha = 255;
                                    this.dead = true;
                                    this.cancontrol = false;
                                    this.animation.X = 0f;
                                    this.animation.Z = 5f;
                                    this.diffx = 0f;
                                    this.diffy = 0f;
                                    this.px = new parallax[250];
                                    for (int idx = 0; idx < this.px.Length; idx++)
                                    {
                                        this.px[idx] = new parallax();
                                        this.px[idx].position.X = this.rnd.Next(this.larg);
                                        this.px[idx].position.Y = this.rnd.Next(this.alt);
                                        if ((idx % 2) == 0)
                                        {
                                            this.px[idx].mult = 0.2f;
                                        }
                                        if ((idx % 3) == 0)
                                        {
                                            this.px[idx].mult = 0.35f;
                                        }
                                        if ((idx % 5) == 0)
                                        {
                                            this.px[idx].mult = 0.5f;
                                        }
                                    }
                                    this.diffx = 0f;
                                    this.diffy = 0f;
                                }
                                else
                                {
                                    this.pgposition = this.startposition;
                                    this.gplanet = this.startposition;
                                    this.deadalpha = 255;
                                    this.dead = true;
                                    this.cancontrol = false;
                                    this.animation.X = 0f;
                                    this.animation.Z = 5f;
                                    this.diffx = 0f;
                                    this.diffy = 0f;
                                    this.px = new parallax[250];
                                    for (int idx = 0; idx < this.px.Length; idx++)
                                    {
                                        this.px[idx] = new parallax();
                                        this.px[idx].position.X = this.rnd.Next(this.larg);
                                        this.px[idx].position.Y = this.rnd.Next(this.alt);
                                        if ((idx % 2) == 0)
                                        {
                                            this.px[idx].mult = 0.2f;
                                        }
                                        if ((idx % 3) == 0)
                                        {
                                            this.px[idx].mult = 0.35f;
                                        }
                                        if ((idx % 5) == 0)
                                        {
                                            this.px[idx].mult = 0.5f;
                                        }
                                    }
                                    this.diffx = 0f;
                                    this.diffy = 0f;
                                }
                                this.rotplanet = true;
                                this.gravity = false;
                                this.fly = false;
                                this.jump = false;
                                this.ombr = false;
                            }
                        }
                    }
                    // A visible, active star overlapping playerRect starts a jump. ombr and
                    // gravity end, fly and jump begin, and jumpy is set 245 above the star's top
                    // edge (75 + 45 + 125). positiondot is placed 245 above pgposition on the same
                    // X.
                    foreach (pianetini star in this.stars)
                    {
                        Rectangle rectangle = new Rectangle((int) star.position.X, (int) star.position.Y, 32, 32);
                        if (star.visible && (star.active && playerRect.Intersects(rectangle)))
                        {
                            if (this.ombr)
                            {
                                this.ombr = false;
                            }
                            this.fly = true;
                            this.gravity = false;
                            this.jumpani = false;
                            this.jumpy = (rectangle.Y - 75) - 45;
                            this.jumpy -= 125;
                            this.positiondot.Y = (this.pgposition.Y - 75f) - 45f;
                            this.positiondot.Y -= 125f;
                            this.positiondot.X = this.pgposition.X;
                            this.jump = true;
                            this.animation.Z = 3f;
                        }
                    }
                    // Orbit, outside the editor: while rotplanet is set, the planet whose position
                    // equals gplanet holds pgposition on its circle. The centre is position plus
                    // radius, and the angle is rotation in degrees; positiondot lies vel further
                    // out. Example: a planet at (0,0) with radius 128 and rotation 0 gives
                    // pgposition (256,128), and with vel 100 positiondot is (356,128).
                    if (!this.editor)
                    {
                        foreach (planetsobj current in this.planets)
                        {
                            if ((current.position == this.gplanet) && this.rotplanet)
                            {
                                this.pgposition.X = (float) ((current.position.X + current.radius) + (Math.Cos(MathHelper.ToRadians(this.rotation)) * current.radius));
                                this.pgposition.Y = (float) ((current.position.Y + current.radius) + (Math.Sin(MathHelper.ToRadians(this.rotation)) * current.radius));
                                this.positiondot.X = (float) ((current.position.X + current.radius) + (Math.Cos(MathHelper.ToRadians(this.rotation)) * (current.radius + this.vel)));
                                this.positiondot.Y = (float) ((current.position.Y + current.radius) + (Math.Sin(MathHelper.ToRadians(this.rotation)) * (current.radius + this.vel)));
                                // temp keeps the previous tempcamera, which then moves toward the
                                // planet's position minus (400 - radius, 300 - radius). For
                                // example, a planet at (1000,500) with radius 128 targets
                                // (728,328).
                                this.temp.X = this.tempcamera.X;
                                this.temp.Y = this.tempcamera.Y;
                                this.tempcamera = this.Lerp(this.tempcamera, new Vector2(current.position.X - (400 - current.radius), current.position.Y - (300 - current.radius)), 0.03f);
                                // touched is set on the planet and on the game the first time the
                                // planet is orbited.
                                if (current.touched == 0)
                                {
                                    current.touched = 1;
                                    this.touched = 1;
                                }
                                // Space launches only once vel exceeds 64, which takes about 65
                                // frames of holding one direction while orbiting. gplanet is
                                // zeroed so the orbit block lets go, prevplanet records the planet
                                // left behind, cantcollide suspends calcoll, and flight begins
                                // toward positiondot.
                                if (keyboard.IsKeyDown(Keys.Space) && (this.vel > 64f))
                                {
                                    this.pgpositioncancollide = this.pgposition;
                                    this.cantcollide = true;
                                    this.gplanet.X = 0f;
                                    this.gplanet.Y = 0f;
                                    this.prevplanet = current.position;
                                    this.fly = true;
                                    this.rotplanet = false;
                                }
                            }
                        }
                    }
                    // Jump: the take-off frames (Z 3) advance every other frame until frame X
                    // wraps past 1, then the airborne sequence (Z 4) toggles every 15 frames.
                    // pgposition rises 10 px per frame until it is above jumpy, and then gravity
                    // takes over. The arrow keys move it 10 px sideways throughout.
                    if (!this.editor && this.jump)
                    {
                        if (!this.jumpani)
                        {
                            this.animation.Z = 3f;
                            this.rotation = -90f;
                            if ((this.framestep % 2) == 0)
                            {
                                this.animation.X++;
                                if (this.animation.X > 1f)
                                {
                                    this.animation.X = 0f;
                                    this.jumpani = true;
                                }
                            }
                        }
                        else
                        {
                            this.animation.Z = 4f;
                            if ((this.framestep % 15) == 0)
                            {
                                this.rotation = -90f;
                                this.animation.X++;
                                if (this.animation.X > 1f)
                                {
                                    this.animation.X = 0f;
                                }
                            }
                        }
                        if (this.pgposition.Y < this.jumpy)
                        {
                            this.prevplanet = new Vector2(-1.2401204E+10f, -2.444244E+06f);
                            this.gravity = true;
                            this.jump = false;
                        }
                        else
                        {
                            this.pgposition.Y -= 10f;
                        }
                        if (keyboard.IsKeyDown(Keys.Right))
                        {
                            this.pgposition.X += 10f;
                        }
                        if (keyboard.IsKeyDown(Keys.Left))
                        {
                            this.pgposition.X -= 10f;
                        }
                    }
                    // Gravity pulls down 2 px per frame. The arrow keys steer by 0.5 px unless
                    // ombr is on, which uses its own steering.
                    if (this.gravity)
                    {
                        this.pgposition.Y += 2f;
                        if (keyboard.IsKeyDown(Keys.Right) && !this.ombr)
                        {
                            this.pgposition.X += 0.5f;
                        }
                        if (keyboard.IsKeyDown(Keys.Left) && !this.ombr)
                        {
                            this.pgposition.X -= 0.5f;
                        }
                    }
                    // alphaw rises by 2 while zoomt is set, stopping at 254 or above, and
                    // otherwise falls by 2 toward 0. A zoom below 0.02 forces zoomt on.
                    if (this.zoomt)
                    {
                        if (this.alphaw < 254)
                        {
                            this.alphaw += 2;
                        }
                    }
                    else if (this.alphaw > 0)
                    {
                        this.alphaw -= 2;
                    }
                    if (this.zoom < 0.02f)
                    {
                        this.zoomt = true;
                    }
                    // Once framestep passes evend, events may fire again, and the event whose
                    // index is in toactive is reactivated unless toactive holds the value used
                    // when canpassev is off. toactive is not cleared here, so that event is made
                    // active again every frame until another event changes it. Example: an event
                    // fired at frame 100 with duration 256 sets evend to 356, and events can fire
                    // again from frame 357.
                    if (this.framestep > this.evend)
                    {
                        this.canevent = true;
                        if (this.toactive != 32528)
                        {
                            this.eventi[this.toactive].active = true;
                        }
                    }
                    // Each active event whose distance reaches pgposition fires. canevent is
                    // tested only before the loop, so several events in range can fire in the same
                    // frame. Every case sets evstart and evend to block new events for its
                    // duration, stamps the event's own frame range, takes toactive from whenevnumb
                    // when canpassev is on, and deactivates the event.
                    if (this.canevent && !this.editor)
                    {
                        foreach (Events evt in this.eventi)
                        {
                            if (evt.active && (Vector2.Distance(this.pgposition, evt.position) < evt.distance))
                            {
                                try
                                {
                                    switch (evt.type)
                                    {
                                        // Type 0 shows evt.text from this frame for duration
                                        // frames, through frametext and frameendtext.
                                        case 0:
                                            this.canevent = false;
                                            this.text = evt.text;
                                            this.frametext = this.framestep;
                                            this.frameendtext = this.framestep + evt.duration;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 1 turns cancontrol off; type 2 turns it back on.
                                        case 1:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.cancontrol = false;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        case 2:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.cancontrol = true;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 3 sets zoom to 0.02, and type 4 restores zoom 1,
                                        // clears zoomt and resets timeidle.
                                        case 3:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.zoom = 0.02f;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        case 4:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.zoomt = false;
                                            this.zoom = 1f;
                                            this.timeidle = 0;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 5 text has the form "Z/X" for the animation; for
                                        // example, "5/2" sets Z to 5 and frame X to 2. A part that
                                        // is absent or not a number throws and is handled by the
                                        // catch below.
                                        case 5:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.tempstring = evt.text.Split('/');
                                            this.animation.Z = Convert.ToInt32(this.tempstring[0]);
                                            this.animation.X = Convert.ToInt32(this.tempstring[1]);
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        case 6:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.canombr = true;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 7 text "x/y" sets cameratopoint and stores the
                                        // point in camerapp.
                                        case 7:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.tempstring = evt.text.Split('/');
                                            this.cameratopoint = true;
                                            this.camerapp.X = (float) Convert.ToDouble(this.tempstring[0]);
                                            this.camerapp.Y = (float) Convert.ToDouble(this.tempstring[1]);
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 8 text "x/y" places pgposition at that point and
                                        // turns off canplanet and rotplanet, which suspends both
                                        // orbiting and calcoll.
                                        case 8:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.canplanet = false;
                                            this.rotplanet = false;
                                            this.animation.Z = 5f;
                                            this.animation.X = 2f;
                                            this.tempstring = evt.text.Split('/');
                                            this.pgposition.X = (float) Convert.ToDouble(this.tempstring[0]);
                                            this.pgposition.Y = (float) Convert.ToDouble(this.tempstring[1]);
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 9 returns pgposition to prevpgposition when
                                        // canplanet is already on, then re-enables orbiting and
                                        // canplanet and sets the walk pose (Z 0, frame 0).
                                        case 9:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            if (this.canplanet)
                                            {
                                                this.animationtemp = this.animation;
                                                this.pgposition = this.prevpgposition;
                                            }
                                            this.rotplanet = true;
                                            this.canplanet = true;
                                            this.animation.Z = 0f;
                                            this.animation.X = 0f;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 10 plays the sound named by evt.text.
                                        case 10:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.Play(evt.text);
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 11 sets rendertype2 from evt.text, which must parse
                                        // as an int.
                                        case 11:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.rendertype2 = Convert.ToInt32(evt.text);
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 12 sets bloomq from evt.text, which must parse as a
                                        // byte in 0..255 or the conversion throws.
                                        case 12:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.bloomq = Convert.ToByte(evt.text);
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 13 text "x/y/speed" starts flight toward the point,
                                        // with a Lerp factor of speed*0.001 because canplanet is
                                        // turned off. While canplanet is still on, pgposition and
                                        // animation are first saved into prevpgposition and
                                        // animationtemp.
                                        case 13:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            if (this.canplanet)
                                            {
                                                this.prevpgposition = this.pgposition;
                                                this.animationtemp = this.animation;
                                            }
                                            this.canplanet = false;
                                            this.rotplanet = false;
                                            this.fly = true;
                                            this.animation.Z = 5f;
                                            this.animation.X = 2f;
                                            this.tempstring = evt.text.Split('/');
                                            this.positiondot.X = (float) Convert.ToDouble(this.tempstring[0]);
                                            this.positiondot.Y = (float) Convert.ToDouble(this.tempstring[1]);
                                            this.movefloat = Convert.ToInt32(this.tempstring[2]);
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 14 clears the saved prevpgposition and
                                        // animationtemp to zero.
                                        case 14:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.prevpgposition = this.pgposition;
                                            this.prevpgposition = Vector2.Zero;
                                            this.animationtemp = Vector3.Zero;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 15 text "true" starts the rain sound and canrain,
                                        // and "false" stops both; any other text changes neither.
                                        case 15:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            if (evt.text == "true")
                                            {
                                                this.Play("rain");
                                                this.canrain = true;
                                            }
                                            if (evt.text == "false")
                                            {
                                                this.Stop("rain");
                                                this.canrain = false;
                                            }
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 16 changes level to the path in evt.text. Found
                                        // secrets are added to totsecret, and save.dat records the
                                        // level and the total unless alonet or the editor is
                                        // active. For the credits level, save.dat is instead reset
                                        // to cutscene1 with 0, control is locked and rotation is
                                        // set to -90. gplanet and pgposition get fixed values
                                        // before loadlevel runs.
                                        case 16:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.gplanet = new Vector2(414124f, 24124f);
                                            this.pgposition = new Vector2(35552f, 235235f);
                                            this.totsecret += this.foundsecret;
                                            this.foundsecret = 0;
                                            if (!this.alonetactive && !this.canedit)
                                            {
                                                StreamWriter writer = new StreamWriter(@"content/save.dat");
                                                writer.WriteLine(evt.text);
                                                writer.WriteLine(this.totsecret);
                                                writer.Close();
                                            }
                                            if (evt.text == @"content/levels/credits.txt")
                                            {
                                                this.cancontrol = false;
                                                StreamWriter writer = new StreamWriter(@"content/save.dat");
                                                writer.WriteLine(@"content/levels/cutscene1.txt");
                                                writer.WriteLine(0);
                                                writer.Close();
                                                this.rotation = -90f;
                                            }
                                            this.loadlevel(evt.text);
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 17 loads graphics\ plus evt.text as the pg texture
                                        // and sets perspg.
                                        case 17:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.pg = base.Content.Load<Texture2D>(@"graphics\" + evt.text);
                                            this.perspg = true;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 18 passes evt.text to mp3play.
                                        case 18:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.mp3play(evt.text);
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 19 sets fadevalue from evt.text and turns on
                                        // canmp3fade, so mp3fade runs with it every frame.
                                        case 19:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.fadevalue = Convert.ToInt32(evt.text);
                                            this.canmp3fade = true;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 20 splits evt.text on '/' and sets fadeshader.
                                        case 20:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.tempstring = evt.text.Split('/');
                                            this.fadeshader = true;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 21 adds planets listed in evt.text as "x,y,type"
                                        // groups separated by '/', stopping at "null";
                                        // "100,200,0/500,200,3/null", for example, adds two. Each
                                        // added planet takes the pending orbit settings and
                                        // triggers a full rebuild of grasso for every planet.
                                        // cangrasso stays off until all groups are processed.
                                        case 21:
                                            this.cangrasso = false;
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.tempstring = evt.text.Split('/');
                                            for (int idx = 0; idx < this.tempstring.Length; idx++)
                                            {
                                                if (this.tempstring[idx] == "null")
                                                {
                                                    break;
                                                }
                                                this.tempstring1 = this.tempstring[idx].Split(',');
                                                this.tempplanets = this.planets;
                                                this.planets = new planetsobj[this.tempplanets.Length + 1];
                                                this.tempplanetdependencies = this.planetdependencies;
                                                this.planetdependencies = new int[this.tempplanetdependencies.Length + 1];
                                                for (int oldIdx = 0; oldIdx < this.tempplanets.Length; oldIdx++)
                                                {
                                                    this.planets[oldIdx] = new planetsobj();
                                                    this.planets[oldIdx].position = this.tempplanets[oldIdx].position;
                                                    this.planets[oldIdx].visible = this.tempplanets[oldIdx].visible;
                                                    this.planets[oldIdx].radius = this.tempplanets[oldIdx].radius;
                                                    this.planets[oldIdx].originalposition = this.tempplanets[oldIdx].originalposition;
                                                    this.planets[oldIdx].type = this.tempplanets[oldIdx].type;
                                                    this.planets[oldIdx].dist = this.tempplanets[oldIdx].dist;
                                                    this.planets[oldIdx].rotpoint = this.tempplanets[oldIdx].rotpoint;
                                                    this.planets[oldIdx].rotindex = this.tempplanets[oldIdx].rotindex;
                                                    this.planets[oldIdx].dir = this.tempplanets[oldIdx].dir;
                                                    this.planets[oldIdx].rotation = this.tempplanets[oldIdx].rotation;
                                                    this.planets[oldIdx].vel = this.tempplanets[oldIdx].vel;
                                                    this.planets[oldIdx].num = this.tempplanets[oldIdx].num;
                                                }
                                                this.planets[this.planets.Length - 1] = new planetsobj();
                                                this.planets[this.planets.Length - 1].position.X = Convert.ToInt32(this.tempstring1[0]);
                                                this.planets[this.planets.Length - 1].position.Y = Convert.ToInt32(this.tempstring1[1]);
                                                this.planets[this.planets.Length - 1].visible = true;
                                                this.planets[this.planets.Length - 1].radius = 128;
                                                this.planets[this.planets.Length - 1].originalposition = this.planets[this.planets.Length - 1].position;
                                                this.planets[this.planets.Length - 1].num = this.rnd.Next(1, 32000);
                                                this.planets[this.planets.Length - 1].type = Convert.ToInt32(this.tempstring1[2]);
                                                this.planets[this.planets.Length - 1].dist = this.tempdistpoint;
                                                this.planets[this.planets.Length - 1].rotindex = this.tempplanetindex;
                                                this.planets[this.planets.Length - 1].rotpoint = this.pgposition;
                                                this.planets[this.planets.Length - 1].dir = this.tempplandir;
                                                this.planets[this.planets.Length - 1].rotation = this.prevrottemp;
                                                this.planets[this.planets.Length - 1].vel = this.tempplanetvel;
                                                this.temprotpoint = Vector2.Zero;
                                                // Grass rebuild: blades come in groups of
                                                // grassperplanet, and grassplanet steps up at the
                                                // first blade of each group, so planetindex starts
                                                // at 1. For example, grassperplanet 3 with 2 planets
                                                // gives 1,1,1,2,2,2. Each blade sits on a radius-127
                                                // circle around (128,128) relative to its planet, at
                                                // its index plus a random 0..359 degrees, which
                                                // becomes both angle and originalangle. Both
                                                // branches of the mode test set mode to 1.
                                                this.grasso = new grassobj[this.grassperplanet * this.planets.Length];
                                                this.grassplanet = 0;
                                                for (int grassIdx = 0; grassIdx < this.grasso.Length; grassIdx++)
                                                {
                                                    if (((grassIdx % this.grassperplanet) == 0) && (this.grassplanet != this.planets.Length))
                                                    {
                                                        this.grassplanet++;
                                                    }
                                                    this.gtemp = this.rnd.Next(360);
                                                    this.grasso[grassIdx] = new grassobj();
                                                    this.grasso[grassIdx].position.X = (float) (128.0 + (Math.Cos(MathHelper.ToRadians(grassIdx + this.gtemp)) * 127.0));
                                                    this.grasso[grassIdx].position.Y = (float) (128.0 + (Math.Sin(MathHelper.ToRadians(grassIdx + this.gtemp)) * 127.0));
                                                    this.grasso[grassIdx].angle = grassIdx + this.gtemp;
                                                    this.grasso[grassIdx].originalangle = grassIdx + this.gtemp;
                                                    this.grasso[grassIdx].alpha = 255;
                                                    this.grasso[grassIdx].mode = this.rnd.Next(10);
                                                    this.grasso[grassIdx].planetindex = this.grassplanet;
                                                    this.grasso[grassIdx].number = grassIdx;
                                                    if (this.grasso[grassIdx].mode > 5)
                                                    {
                                                        this.grasso[grassIdx].mode = 1;
                                                    }
                                                    else
                                                    {
                                                        this.grasso[grassIdx].mode = 1;
                                                    }
                                                }
                                            }
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            this.cangrasso = true;
                                            break;

                                        // Type 22 turns obscure on, sets lightq from evt.text and
                                        // loads the pgfire texture; entering a wind area later
                                        // switches it back.
                                        case 22:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.obscure = true;
                                            this.lightq = Convert.ToInt32(evt.text);
                                            this.pg = base.Content.Load<Texture2D>(@"graphics\pgfire");
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 23 starts fading out, and type 25 fades back in,
                                        // through the fadeoutv handling in the unpaused block.
                                        case 23:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.fadein = false;
                                            this.fadeout = true;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 24 loads content\graphics\images\ plus evt.text
                                        // from disk as overlayimage and turns canoverlay on; type
                                        // 26 turns it off.
                                        case 24:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.overlayimage = Texture2D.FromFile(base.GraphicsDevice, @"content\graphics\images\" + evt.text);
                                            if (!this.canoverlay)
                                            {
                                                this.canoverlay = true;
                                            }
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        case 25:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.fadeout = false;
                                            this.fadein = true;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        case 26:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            this.canoverlay = false;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;

                                        // Type 99 resets save.dat to the first cutscene with 0
                                        // secrets unless alonet is active, and sets menuselect to
                                        // 1, which forces zoom 1 at the start of each frame.
                                        case 99:
                                            this.canevent = false;
                                            this.evstart = this.framestep;
                                            this.evend = this.framestep + evt.duration;
                                            this.alphatext = 0;
                                            evt.framestart = this.framestep;
                                            evt.frameend = this.framestep + evt.duration;
                                            if (!this.alonetactive)
                                            {
                                                StreamWriter writer = new StreamWriter(@"content/save.dat");
                                                writer.WriteLine(@"content/levels/cutscene1.txt");
                                                writer.WriteLine(0);
                                                writer.Close();
                                            }
                                            this.menuselect = 1;
                                            if (evt.canpassev)
                                            {
                                                this.toactive = evt.whenevnumb;
                                            }
                                            else
                                            {
                                                this.toactive = 32528;
                                            }
                                            evt.active = false;
                                            break;
                                    }
                                }
                                catch
                                {
                                    // A failure in any case, such as a malformed number in
                                    // evt.text or a file that cannot be loaded, still deactivates
                                    // the event, sets toactive and shows a message. Assignments
                                    // made before the failing statement, including canevent, evend
                                    // and the frame stamps, stay in effect.
                                    if (evt.canpassev)
                                    {
                                        this.toactive = evt.whenevnumb;
                                    }
                                    else
                                    {
                                        this.toactive = 32528;
                                    }
                                    evt.active = false;
                                    MessageBox.Show("Unexpected error", "Alone editor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }
                        }
                    }
                    // Type 1 obstacles orbit another obstacle, using settings stored as strings in
                    // temp: [0] the index of the centre obstacle, [1] extra distance, [2] degrees
                    // per frame, [3] size, [4] direction (0 adds to the angle). size/2 is integer
                    // division. Example: centre at (100,100), size 32, distance 20 and angle 0
                    // give (136,100). Type 0 obstacles never move.
                    foreach (obstacle obs in this.obstacles)
                    {
                        switch (obs.type)
                        {
                            case 0:
                                break;

                            case 1:
                                obs.position.X = (float) (((this.obstacles[Convert.ToInt32(obs.temp[0])].position.X + (Convert.ToInt32(obs.temp[3]) / 2)) + (Math.Cos(MathHelper.ToRadians(obs.tempfloat[0])) * ((Convert.ToInt32(obs.temp[3]) / 2) + Convert.ToInt32(obs.temp[1])))) - (Convert.ToInt32(obs.temp[3]) / 2));
                                obs.position.Y = (float) (((this.obstacles[Convert.ToInt32(obs.temp[0])].position.Y + (Convert.ToInt32(obs.temp[3]) / 2)) + (Math.Sin(MathHelper.ToRadians(obs.tempfloat[0])) * ((Convert.ToInt32(obs.temp[3]) / 2) + Convert.ToInt32(obs.temp[1])))) - (Convert.ToInt32(obs.temp[3]) / 2));
                                if (Convert.ToInt32(obs.temp[4]) == 0)
                                {
                                    obs.tempfloat[0] += (float) Convert.ToDouble(obs.temp[2]);
                                }
                                else
                                {
                                    obs.tempfloat[0] -= (float) Convert.ToDouble(obs.temp[2]);
                                }
                                break;
                        }
                    }
                    // Smoke puffs spin by 2 per frame in their walking direction and grow by 0.05
                    // until size exceeds 1.5, then fade by 5 per frame. When a puff's alpha
                    // reaches 0, the entry at index 0 is dropped by shifting the rest down one,
                    // and the loop stops, so at most one entry leaves per frame.
                    foreach (smokeobj puff in this.smoke)
                    {
                        if (puff.right)
                        {
                            puff.rotation += 2f;
                        }
                        else
                        {
                            puff.rotation -= 2f;
                        }
                        if (puff.size < 1.5)
                        {
                            puff.size += 0.05f;
                        }
                        if ((puff.size > 1.5) && (puff.alpha > 0))
                        {
                            puff.alpha -= 5;
                            if (puff.alpha == 0)
                            {
                                this.smoketemp = this.smoke;
                                this.smoke = new smokeobj[this.smoke.Length - 1];
                                for (int smokeIdx = 0; smokeIdx < this.smoke.Length; smokeIdx++)
                                {
                                    this.smoke[smokeIdx] = new smokeobj();
                                    this.smoke[smokeIdx] = this.smoketemp[smokeIdx + 1];
                                }
                                break;
                            }
                        }
                    }
                    // The camera position is pgposition minus half of larg and alt divided by
                    // zoom. larg / 2 is integer division before the float division: with larg 800,
                    // alt 600 and zoom 2 the offset is (200,150).
                    cameraPosition = new Vector2(this.pgposition.X - (this.larg / 2 / this.zoom), this.pgposition.Y - (this.alt / 2 / this.zoom));
                    this.pgprevx = this.pgposition.X;
                    this.pgprevy = this.pgposition.Y;
                    this.camera2d.pos(cameraPosition);
                    // positionombrello follows pgposition at a fixed offset of (6, -28).
                    this.positionombrello = new Vector2(this.pgposition.X + 6f, this.pgposition.Y - 28f);
                    // prevkey is refreshed last, so during the next frame it holds this frame's
                    // keyboard state.
                    this.prevkey = Keyboard.GetState();
                    // planetonmoon is cleared here so the next frame's planet count starts from 0.
                    this.planetonmoon = 0;
                    base.Update(gameTime);
                }
            }
        }
    }
}
