/*
 * Holds helpers for the game class: linear interpolation, landing of the player position on
 * planets, drawing of the player sprite, event text and editor previews, loading of level files
 * and loading of options. Fields of Game1 carry all state between these methods. loadoptions fills
 * larg and alt. loadlevel uses them to scatter the parallax points, and textshow uses them to
 * place its letterbox bar. loadlevel builds the planets array that calcoll scans, and it resets
 * the flags that calcoll sets. The drawing methods call spriteBatch.Draw, so XNA requires them to
 * run between spriteBatch.Begin and End.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Windows.Forms;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.DirectX.AudioVideoPlayback;

namespace Prova
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Funzioni esterne all'inizializzazione del gioco
        /// <summary>
        /// Moves each component a fraction of the way from spritPos to destination. Amount 0
        /// returns spritPos, 1 returns destination, and values above 1 overshoot. Example: from
        /// (0,0) to (100,50) with 0.1 gives (10,5). Calling it every frame with a fixed amount
        /// covers a fixed share of the remaining gap, so the motion slows as it nears the target.
        /// </summary>
        public Vector2 Lerp(Vector2 spritPos, Vector2 destination, float amountToMovePerFrame)
        {
            // Both components are assigned below before the struct is returned, which satisfies
            // definite assignment without calling a constructor.
            Vector2 pos;

            pos.X = spritPos.X + ((destination.X - spritPos.X) * amountToMovePerFrame);
            pos.Y = spritPos.Y + ((destination.Y - spritPos.Y) * amountToMovePerFrame);

            return pos;
        }

        /// <summary>
        /// Scalar version of Lerp. Example: float1 0, float2 90, time 0.5 gives 45. time 0 returns
        /// float1 and time 1 returns float2.
        /// </summary>
        public float rotrot(float float1, float float2, float time)
        {
            float value = float1 + (float2 - float1) * time;

            return value;
        }

        /// <summary>
        /// In play mode, tests the player position against every visible planet and sets the
        /// landing state on a hit. The loop does not stop at the first hit. If several planets
        /// qualify in one call, the last one in the array sets gplanet, rotation and tempradius.
        /// </summary>
        public void calcoll()
        {
            if (!editor)
            {
                foreach (planetsobj a in planets)
                {
                    if (a.visible)
                    {
                        // A planet's position is its top-left corner, so its centre is position
                        // plus radius. Example: position (100,100) and radius 50 give centre
                        // (150,150). A hit needs a distance under 66, so pgposition (150,85) lands
                        // and (150,84) does not. A planet whose position equals prevplanet is
                        // skipped.
                        if (Vector2.Distance(pgposition, new Vector2(a.position.X + a.radius, a.position.Y + a.radius)) < a.radius + 16 && a.position != prevplanet)
                        {
                            // The per-planet touched flag makes the global touched counter rise
                            // only the first time each planet is reached during a level.
                            if (a.touched == 0)
                            {
                                touched++;
                            }
                            a.touched = 1;
                            ombr = false;
                            // gplanet keeps the top-left position, not the centre. The checkpoint
                            // test below compares it with positioncheck, so checkpoint coordinates
                            // in the level file refer to that corner.
                            gplanet = a.position;
                            // dx and dy below are centre minus player. Math.Atan only returns -90
                            // to 90 degrees, so when the player is left of the centre, 180 is
                            // subtracted. In both branches rotation becomes the direction from the
                            // planet centre to the player. Example: player at (100,150) and centre
                            // at (150,150) give 0 - 180 = -180, which points left.
                            if (pgposition.X < a.position.X + a.radius)
                            {
                                rotation = MathHelper.ToDegrees((float)Math.Atan((a.radius + a.position.Y - pgposition.Y) / (a.radius + a.position.X - pgposition.X))) - 180f;
                            }
                            else
                            {
                                rotation = MathHelper.ToDegrees((float)Math.Atan((a.radius + a.position.Y - pgposition.Y) / (a.radius + a.position.X - pgposition.X)));
                            }

                            Play("land");
                            tempradius = a.radius;
                            // The checkpoint sound plays once. cancheck stays true until loadlevel
                            // sets it back to false.
                            if (gplanet == positioncheck && !cancheck)
                            {
                                Play("checkpoint");
                                cancheck = true;
                            }

                            // From here on the player counts as standing on the planet. rotplanet
                            // is set, and jump, fly and gravity are cleared together.
                            rotplanet = true;
                            jump = false;
                            fly = false;
                            gravity = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In play mode outside the main menu, draws up to three player sprites: the player, a
        /// second copy at prevpgposition, and a networked copy. In the editor it draws the item
        /// preview, a crosshair and the cursor coordinates instead. The perspg sprite is drawn in
        /// either mode.
        /// </summary>
        public void animationomino()
        {
            #region PG and Collapsar
            if (!editor)
            {
                if (!mainmenu)
                {
                    // The player sprite is hidden while form is visible.
                    if (!(form.Visible))
                    {
                        // The sheet is a grid of 32x32 cells. animation.X picks the column and
                        // animation.Z the row, so (2,_,1) reads Rectangle(64,32,32,32). The origin
                        // (16,32) is the bottom centre of the cell. The extra 90 degrees draws the
                        // sprite unrotated when rotation is -90, which is the player straight
                        // above a planet centre.
                        spriteBatch.Draw(pg, camera2d.getRenderPos(pgposition, zoom), new Rectangle(32 * (int)animation.X, 32 * (int)animation.Z, 32, 32), Color.White, MathHelper.ToRadians(rotation + 90), new Vector2(16, 32), zoom, SpriteEffects.None, 0);
                    }

                    // The copy at prevpgposition is drawn only while canplanet is false and perspg
                    // is off. It uses its own frame (animationtemp) but shares the player's
                    // rotation.
                    if (!canplanet)
                    {
                        if (!perspg)
                        {
                            spriteBatch.Draw(pg, camera2d.getRenderPos(prevpgposition, zoom), new Rectangle(32 * (int)animationtemp.X, 32 * (int)animationtemp.Z, 32, 32), Color.White, MathHelper.ToRadians(rotation + 90), new Vector2(16, 32), zoom, SpriteEffects.None, 0);
                        }
                    }
                    // The networked copy uses netpositionomino, netanimation and netrotation. It
                    // is laid out on the sheet like the local player.
                    if (together)
                    {
                        spriteBatch.Draw(pg, camera2d.getRenderPos(netpositionomino, zoom), new Rectangle(32 * (int)netanimation.X, 32 * (int)netanimation.Z, 32, 32), Color.White, MathHelper.ToRadians(netrotation + 90), new Vector2(16, 32), zoom, SpriteEffects.None, 0);
                    }
                }
            }
            else
            {
                // The preview is drawn first, so the crosshair, centred by its (16,16) origin,
                // appears on top of it at pgposition.
                editorshow();
                spriteBatch.Draw(crosshair, camera2d.getRenderPos(pgposition, zoom), new Rectangle(0, 0, 32, 32), Color.White, 0, new Vector2(16, 16), zoom, SpriteEffects.None, 0);

                #region C'est la position cliccata
                // The coordinates are truncated to int and drawn at fixed screen point (0,450),
                // without the camera transform.
                spriteBatch.DrawString(font, Convert.ToString((int)pgposition.X) + "," + Convert.ToString((int)pgposition.Y), new Vector2(0, 450), Color.White);
                #endregion
            }
            // The whole pg texture is drawn unrotated, with its origin at the texture centre, on
            // top of anything drawn above.
            if (perspg)
            {
                spriteBatch.Draw(pg, camera2d.getRenderPos(pgposition, zoom), new Rectangle(0, 0, pg.Width, pg.Height), Color.White, MathHelper.ToRadians(0), new Vector2(pg.Width/2, pg.Height/2), zoom, SpriteEffects.None, 0);
            }
            #endregion
        }

        /// <summary>
        /// Draws the current event text in a bar over the bottom letterbox band. frametext advances
        /// on every call, even when nothing is drawn. Drawing happens only while frametext is below
        /// frameendtext and framestep is below evend.
        /// </summary>
        public void textshow()
        {
            frametext++;
            if (frametext < frameendtext)
            {
                if (framestep < evend)
                {
                    // Fades the text in by 5 alpha steps per drawn call, starting from whatever
                    // value alphatext holds.
                    if (alphatext < 255)
                    {
                        alphatext += 5;
                    }
                    // larg*9/16 is the height of a 16:9 area as wide as the screen, and the rest
                    // of the height is split into two equal bands. The rectangle covers the bottom
                    // band. Example: 1024x768 gives 576, a band of 96, and y 672. At 1280x720 the
                    // band height is 0, so the bar does not show.
                    spriteBatch.Draw(white, new Rectangle(0, alt - (alt - larg * 9 / 16) / 2, larg, (alt - larg * 9 / 16) / 2), Color.White);

                    // A 16-pixel shade strip sits directly above the band. With the 1024x768
                    // example it starts at y 656.
                    spriteBatch.Draw(shade, new Rectangle(0, alt - (alt - larg * 9 / 16) / 2 - 16, larg, 16), Color.White);

                    // The text is centred horizontally. Its y is alt minus one eighth of the 16:9
                    // height plus half the text height. Example: at 1024x768, 576/8 is 72, so y =
                    // 696 + h/2. All screen sizes here use integer division.
                    spriteBatch.DrawString(font, text, new Vector2(larg / 2 - font.MeasureString(text).X / 2, alt - larg * 9 / 16 / 8 + font.MeasureString(text).Y / 2), new Color(1, 1, 1, alphatext));
                }
            }
        }
        #endregion

        #region Funzioni interne

        /// <summary>
        /// Resets all per-level counters and flags, then reads the level text file twice. The first
        /// pass counts section tags to size the arrays. The second parses each tag's fixed run of
        /// data lines. Next it builds grass for play mode and the parallax points, and warns about
        /// missing animation files. Any exception during parsing reloads content/levels/null.txt
        /// through a recursive call and then reports the error.
        /// </summary>
        public void loadlevel(string path)
        {
            countmiss = 0;
            missanim = "";
            alphaw = 0;
            mutatorcount = 0;
            mutatorindex = 0;
            cancontrol = true;
            canplanet = true;
            fly = false;
            rotplanet = true;
            ombr = false;
            indexsecret = 0;
            countsecret = 0;
            cancheck = false;
            startposition = new Vector2(100, 100);
            positioncheck = new Vector2(100, 100);
            touched = 0;
            toactive = 0;
            eventcount = 0;
            planetcount = 0;
            canrain = false;
            windcount = 0;
            obstaclecount = 0;
            animcount = 0;
            countmini = 0;
            indexmini = 0;
            indexplanet = 0;
            eventindex = 0;
            indexwind = 0;
            indexanim = 0;
            obstacleindex = 0;
            // With tempselect 2, neither texture branch below runs. wheater keeps its previous
            // texture, and every meteo entry gets type 2 unless the file has a [meteo] section.
            tempselect = 2;

            if (tempselect == 0)
            {
                wheater = Content.Load<Texture2D>("graphics\\rain");
            }
            if (tempselect == 1)
            {
                wheater = Content.Load<Texture2D>("graphics\\snow");
            }
            for (int u = 0; u < meteo.Length; u++)
            {
                meteo[u].type = tempselect;
            }

            // The path is resolved against the current directory at this point. The reopen below
            // also happens before the directory change.
            TextReader leggi = new StreamReader(path); //Leggo il file di testo
            string conf = leggi.ReadLine(); //Leggo la prima riga del file di testo

            try
            {
                // First pass: only lines that exactly match a tag are counted. Every other line is
                // skipped.
                while (conf != null)
                {
                    switch (conf) //Conta il numero di pianeti
                    {
                        case "[planet]":
                            planetcount++;
                            break;
                        case "[wind]":
                            windcount++;
                            break;
                        case "[anim]":
                            animcount++;
                            break;
                        case "[event]":
                            eventcount++;
                            break;
                        case "[obstacle]":
                            obstaclecount++;
                            break;
                        case "[mini]":
                            countmini++;
                            break;
                        case "[secret]":
                            countsecret++;
                            break;
                        case "[plc]":
                            mutatorcount++;
                            break;
                    }
                    conf = leggi.ReadLine();
                }
                // A TextReader cannot rewind, so the file is closed and reopened to parse it from
                // the start.
                leggi.Close();

                leggi = new StreamReader(path);
                // After this, the relative texture paths in [anim] and [obstacle] sections load
                // from the executable's folder.
                Directory.SetCurrentDirectory(Application.StartupPath); //Per aprire le immagini dal path dell'eseguibile
                conf = leggi.ReadLine();

                #region Variabili Instanziate
                // Each array is sized exactly by its first-pass count. The second pass fills them
                // in file order with its own index, so one entry is created per counted tag.
                planets = new planetsobj[planetcount];
                wind = new windobj[windcount];
                anim = new animobj[animcount];
                eventi = new Events[eventcount];
                stars = new pianetini[countmini];
                obstacles = new obstacle[obstaclecount];
                evn = new int[eventcount];
                segreti = new secret[countsecret];
                mutator = new plcobj[mutatorcount];
                #endregion

                // lineerror is increased as lines are consumed. The catch block reports it
                // together with the line being read when parsing failed.
                lineerror = 0;
                // Only the first element of evn is set to 1. The rest keep the int default of 0.
                if (eventcount > 0) evn[0] = 1;
                // Second pass: each case reads its own data lines. After the switch, one more line
                // is read, and it should be the next tag. Lines that match no case are passed over
                // one at a time.
                while (conf != null)
                {
                    switch (conf)
                    {
                        case "[tdz]":
                            conf = leggi.ReadLine();
                            thedeadzone.Y = (float)Convert.ToDouble(conf);
                            break;
                        // One line: a weather type. 0 loads rain and 1 loads snow. Any other value
                        // keeps the current texture but is still written to every meteo entry.
                        case "[meteo]":
                            conf = leggi.ReadLine();

                            tempselect = Convert.ToInt32(conf);
                            if (tempselect == 0)
                            {
                                wheater = Content.Load<Texture2D>("graphics\\rain");
                            }
                            if (tempselect == 1)
                            {
                                wheater = Content.Load<Texture2D>("graphics\\snow");
                            }
                            for (int u = 0; u < meteo.Length; u++)
                            {
                                meteo[u].type = tempselect;
                            }
                            break;
                        // Five lines: "x/y" position, visibility, diameter,
                        // "rotindex/vel/type/dist/dir", and "x/y" rotation point. A line that
                        // fails to parse, or has too few fields, throws and leads to the catch
                        // below.
                        case "[planet]":
                            #region Pianeti
                            planets[indexplanet] = new planetsobj();
                            conf = leggi.ReadLine();
                            string[] tempstring = conf.Split('/');
                            planets[indexplanet].position.X = Convert.ToInt32(tempstring[0]);
                            planets[indexplanet].position.Y = Convert.ToInt32(tempstring[1]);
                            // The first planet in the file seeds gplanet. A [startposition]
                            // section also writes gplanet, so whichever of the two is read later
                            // wins.
                            if (indexplanet == 0)
                            {
                                gplanet.X = Convert.ToInt32(tempstring[0]);
                                gplanet.Y = Convert.ToInt32(tempstring[1]);
                            }

                            conf = leggi.ReadLine();
                            // The exact lowercase text "true" is required. Any other text means
                            // false, here and in the other "true" checks below.
                            if (conf == "true")
                            {
                                planets[indexplanet].visible = true;
                            }
                            else
                            {
                                planets[indexplanet].visible = false;
                            }
                            lineerror++;
                            conf = leggi.ReadLine();
                            planets[indexplanet].originalposition = planets[indexplanet].position;
                            // The file stores a diameter, and integer division halves it. Example:
                            // 257 gives radius 128.
                            planets[indexplanet].radius = Convert.ToInt32(conf) / 2;
                            planets[indexplanet].num = indexplanet;

                            lineerror++;
                            conf = leggi.ReadLine();
                            string[] tempread2 = conf.Split('/');
                            planets[indexplanet].rotindex = Convert.ToInt32(tempread2[0]);
                            planets[indexplanet].vel = (float)Convert.ToDouble(tempread2[1]);
                            planets[indexplanet].type = Convert.ToInt32(tempread2[2]);
                            planets[indexplanet].dist = Convert.ToInt32(tempread2[3]);
                            planets[indexplanet].dir = Convert.ToInt32(tempread2[4]);
                            conf = leggi.ReadLine();
                            string[] temprot = conf.Split('/');
                            planets[indexplanet].rotpoint = new Vector2(Convert.ToInt32(temprot[0]), Convert.ToInt32(temprot[1]));
                            indexplanet++;
                            #endregion
                            break;
                        // Three lines: an int stored in right, an "x/y" position, and a
                        // "width/height" size.
                        case "[wind]":
                            #region Vento
                            wind[indexwind] = new windobj();
                            lineerror++;
                            conf = leggi.ReadLine();
                            wind[indexwind].right = Convert.ToInt32(conf);
                            conf = leggi.ReadLine();
                            string[] temps = conf.Split('/');
                            wind[indexwind].position.X = Convert.ToInt32(temps[0]);
                            wind[indexwind].position.Y = Convert.ToInt32(temps[1]);
                            lineerror++;
                            conf = leggi.ReadLine();
                            string[] temps1 = conf.Split('/');
                            wind[indexwind].size.X = Convert.ToInt32(temps1[0]);
                            wind[indexwind].size.Y = Convert.ToInt32(temps1[1]);
                            indexwind++;
                            #endregion
                            break;
                        // Seven lines: texture path, "x/y", animate, updateframe, rotation,
                        // wholeimage and active.
                        case "[anim]":
                            #region Animazioni
                            anim[indexanim] = new animobj();
                            lineerror++;
                            conf = leggi.ReadLine();

                            try
                            {
                                anim[indexanim].sprite = Texture2D.FromFile(GraphicsDevice, conf);
                            }
                            catch
                            {
                                // A texture that fails to load is counted and its path listed for
                                // the warning at the end. The placeholder image is used, and the
                                // original path is still stored in path.
                                countmiss++;
                                missanim += conf + "\n";
                                anim[indexanim].sprite = Texture2D.FromFile(GraphicsDevice, "content\\graphics\\missinganimation.png");
                            }
                            anim[indexanim].path = conf;
                            lineerror++;
                            conf = leggi.ReadLine();
                            string[] ans = conf.Split('/');
                            anim[indexanim].position.X = Convert.ToInt32(ans[0]);
                            anim[indexanim].position.Y = Convert.ToInt32(ans[1]);

                            lineerror++;
                            conf = leggi.ReadLine();
                            if (conf == "true")
                            {
                                anim[indexanim].animate = true;
                            }
                            else
                            {
                                anim[indexanim].animate = false;
                            }
                            lineerror++;
                            conf = leggi.ReadLine();
                            anim[indexanim].updateframe = Convert.ToInt32(conf);
                            lineerror++;
                            conf = leggi.ReadLine();
                            anim[indexanim].rotation = (float)Convert.ToDouble(conf);
                            lineerror++;
                            conf = leggi.ReadLine();
                            // Convert.ToBoolean accepts "true" or "false" in any letter case.
                            // Other text throws and sends the whole load to the catch.
                            anim[indexanim].wholeimage = Convert.ToBoolean(conf);
                            lineerror++;
                            conf = leggi.ReadLine();
                            if (conf == "true")
                            {
                                anim[indexanim].active = true;
                            }
                            else
                            {
                                anim[indexanim].active = false;
                            }
                            indexanim++;
                            #endregion
                            break;
                        // Eight lines: "x/y", type, text, distance, active, duration, whenevnumb
                        // and canpassev. originalactive copies the loaded active value.
                        case "[event]":
                            #region Eventi
                            eventi[eventindex] = new Events();
                            lineerror++;
                            conf = leggi.ReadLine();
                            string[] temp1 = conf.Split('/');
                            eventi[eventindex].position.X = Convert.ToInt32(temp1[0]);
                            eventi[eventindex].position.Y = Convert.ToInt32(temp1[1]);

                            lineerror++;
                            conf = leggi.ReadLine();
                            eventi[eventindex].type = Convert.ToInt32(conf);

                            lineerror++;
                            conf = leggi.ReadLine();
                            eventi[eventindex].text = conf;

                            lineerror++;
                            conf = leggi.ReadLine();
                            eventi[eventindex].distance = Convert.ToInt32(conf);

                            lineerror++;
                            conf = leggi.ReadLine();
                            if (conf == "true")
                            {
                                eventi[eventindex].active = true;
                                eventi[eventindex].originalactive = true;
                            }
                            else
                            {
                                eventi[eventindex].active = false;
                                eventi[eventindex].originalactive = false;
                            }
                            lineerror++;
                            conf = leggi.ReadLine();
                            eventi[eventindex].duration = Convert.ToInt32(conf);

                            lineerror++;
                            conf = leggi.ReadLine();
                            eventi[eventindex].whenevnumb = Convert.ToInt32(conf);

                            lineerror++;
                            conf = leggi.ReadLine();
                            if (conf == "true")
                            {
                                eventi[eventindex].canpassev = true;
                            }
                            else
                            {
                                eventi[eventindex].canpassev = false;
                            }

                            eventindex++;
                            #endregion
                            break;
                        // Four lines: type, "x/y", a slash-separated parameter list, and a texture
                        // path.
                        case "[obstacle]":
                            #region Ostacoli
                            obstacles[obstacleindex] = new obstacle();
                            lineerror++;
                            conf = leggi.ReadLine();
                            obstacles[obstacleindex].type = Convert.ToInt32(conf);
                            lineerror++;
                            conf = leggi.ReadLine();
                            string[] tempch = conf.Split('/');
                            obstacles[obstacleindex].position.X = Convert.ToInt32(tempch[0]);
                            obstacles[obstacleindex].position.Y = Convert.ToInt32(tempch[1]);

                            lineerror++;
                            conf = leggi.ReadLine();
                            // The parameters are kept as strings. tempint and tempfloat are only
                            // allocated to the same length here and are not filled in this method.
                            obstacles[obstacleindex].temp = conf.Split('/');
                            obstacles[obstacleindex].tempint = new int[obstacles[obstacleindex].temp.Length];
                            obstacles[obstacleindex].tempfloat = new float[obstacles[obstacleindex].temp.Length];

                            lineerror++;
                            conf = leggi.ReadLine();
                            // Unlike [anim], this load has no placeholder, so a missing obstacle
                            // texture aborts the level through the catch.
                            obstacles[obstacleindex].sprite = Texture2D.FromFile(GraphicsDevice, conf);
                            obstacles[obstacleindex].path = conf;
                            obstacleindex++;
                            #endregion
                            break;
                        // One "x/y" line per entry.
                        case "[mini]":
                            #region Pinaitini
                            lineerror++;
                            conf = leggi.ReadLine();
                            string[] temp = conf.Split('/');
                            stars[indexmini] = new pianetini();
                            stars[indexmini].position.X = Convert.ToInt32(temp[0]);
                            stars[indexmini].position.Y = Convert.ToInt32(temp[1]);
                            indexmini++;
                            #endregion
                            break;
                        // One "x/y" line per entry, stored in the mutator array.
                        case "[plc]":
                            lineerror++;
                            conf = leggi.ReadLine();
                            string[] temppl = conf.Split('/');
                            mutator[mutatorindex] = new plcobj();
                            mutator[mutatorindex].position.X = Convert.ToInt32(temppl[0]);
                            mutator[mutatorindex].position.Y = Convert.ToInt32(temppl[1]);
                            mutatorindex++;
                            break;
                        // Two lines: rendertype2, then bloomq. Convert.ToByte throws on values
                        // outside 0-255.
                        case "[shader]":
                            lineerror++;
                            conf = leggi.ReadLine();
                            rendertype2 = Convert.ToInt32(conf);
                            lineerror++;
                            conf = leggi.ReadLine();
                            bloomq = Convert.ToByte(conf);
                            break;
                        // Sets both startposition and gplanet from one "x/y" line, replacing the
                        // 100,100 default set at the top.
                        case "[startposition]":
                            lineerror++;
                            conf = leggi.ReadLine();
                            string[] tempst = conf.Split('/');
                            gplanet.X = Convert.ToInt32(tempst[0]);
                            gplanet.Y = Convert.ToInt32(tempst[1]);
                            startposition.X = Convert.ToInt32(tempst[0]);
                            startposition.Y = Convert.ToInt32(tempst[1]);
                            break;
                        // endposition has no reset at the top, so a level without this section
                        // keeps the previous level's value.
                        case "[endposition]":
                            lineerror++;
                            conf = leggi.ReadLine();
                            string[] tempen = conf.Split('/');
                            endposition.X = Convert.ToInt32(tempen[0]);
                            endposition.Y = Convert.ToInt32(tempen[1]);
                            break;
                        // The number is an index into backstring. The background texture is loaded
                        // through the content manager.
                        case "[background]":
                            lineerror++;
                            conf = leggi.ReadLine();
                            backint = Convert.ToInt32(conf);
                            background = Content.Load<Texture2D>(backstring[backint]);
                            break;
                        // Replaces the 100,100 default. calcoll compares it with a planet's
                        // top-left corner.
                        case "[checkpoint]":
                            lineerror++;
                            conf = leggi.ReadLine();
                            string[] checkp = conf.Split('/');
                            positioncheck.X = Convert.ToInt32(checkp[0]);
                            positioncheck.Y = Convert.ToInt32(checkp[1]);
                            break;
                        // One "x/y" line. Each secret starts with rotation 0 and active set to
                        // true.
                        case "[secret]":
                            lineerror++;
                            conf = leggi.ReadLine();
                            segreti[indexsecret] = new secret();
                            string[] tempread = conf.Split('/');

                            segreti[indexsecret].position.X = Convert.ToInt32(tempread[0]);
                            segreti[indexsecret].position.Y = Convert.ToInt32(tempread[1]);
                            segreti[indexsecret].rotation = 0;
                            segreti[indexsecret].active = true;
                            indexsecret++;
                            break;
                        // Four lines, each copied into a field and mirrored into the matching
                        // misce control. The first holds "r/g/b/specular/direction". The second
                        // holds "r/g/b/solid" (pr, pgg, pb are also the editor planet tint). The
                        // last two are the grass and obscure flags.
                        case "[misc]":
                            lineerror++;
                            conf = leggi.ReadLine();
                            string[] tempmisc = conf.Split('/');
                            sr = Convert.ToByte(tempmisc[0]);
                            sg = Convert.ToByte(tempmisc[1]);
                            sb = Convert.ToByte(tempmisc[2]);
                            misce.SR.Value = sr;
                            misce.SG.Value = sg;
                            misce.SB.Value = sb;

                            specq = Convert.ToByte(tempmisc[3]);
                            // speculardirection is parsed as a double, stored as a float, and cast
                            // to decimal for the control.
                            speculardirection = (float)Convert.ToDouble(tempmisc[4]);
                            misce.Specint.Value = specq;
                            misce.direction.Value = (decimal)speculardirection;

                            lineerror++;
                            conf = leggi.ReadLine();
                            string[] u1 = conf.Split('/');
                            pr = Convert.ToByte(u1[0]);
                            pgg = Convert.ToByte(u1[1]);
                            pb = Convert.ToByte(u1[2]);
                            misce.PR.Value = pr;
                            misce.PG.Value = pgg;
                            misce.PB.Value = pb;

                            solidq = Convert.ToByte(u1[3]);
                            misce.Solint.Value = solidq;

                            lineerror++;
                            conf = leggi.ReadLine();
                            if (conf == "true")
                            {
                                grassvisible = true;
                                misce.GrassOpt.Checked = true;
                            }
                            else
                            {
                                grassvisible = false;
                                misce.GrassOpt.Checked = false;
                            }

                            lineerror++;
                            conf = leggi.ReadLine();
                            if (conf == "true")
                            {
                                obscure = true;
                                misce.obscure.Checked = true;
                            }
                            else
                            {
                                obscure = false;
                                misce.obscure.Checked = false;
                            }
                            break;
                    }
                    // Counts the tag line itself, then reads the next one.
                    lineerror++;
                    conf = leggi.ReadLine();
                }
                leggi.Close();
                #region Erba
                // Grass is built only in play mode. Each planet gets grassperplanet blades, stored
                // in one flat array in planet order.
                if (!editor)
                {
                    grassplanet = 0;
                    grasso = new grassobj[grassperplanet * planets.Length];
                    for (int i = 0; i < grasso.Length; i++)
                    {
                        // grassplanet rises at blade 0 and at each multiple of grassperplanet, so
                        // planetindex is 1-based. Example: 3 per planet gives blades 0-2 index 1
                        // and blades 3-5 index 2.
                        if (i % grassperplanet == 0 && grassplanet != planets.Length)
                        {
                            grassplanet++;
                        }

                        gtemp = rnd.Next(360);
                        grasso[i] = new grassobj();
                        // Blades sit on a circle of radius 127 around (128,128), in local
                        // coordinates that fit a 256-pixel planet. Each blade's angle in degrees
                        // is its index plus its own random offset from 0 to 359.
                        grasso[i].position.X = (float)(128 + (Math.Cos(MathHelper.ToRadians(i + gtemp)) * 127));
                        grasso[i].position.Y = (float)(128 + (Math.Sin(MathHelper.ToRadians(i + gtemp)) * 127));
                        grasso[i].angle = i + gtemp;
                        grasso[i].originalangle = i + gtemp;
                        grasso[i].alpha = 255;
                        grasso[i].mode = rnd.Next(10);
                        grasso[i].planetindex = grassplanet;
                        grasso[i].number = i;

                        if (grasso[i].mode > 5)
                        {
                            grasso[i].mode = 1;
                        }
                        else
                        {
                            grasso[i].mode = 1;
                        }
                    }
                }
                #endregion
                diffx = 0;
                diffy = 0;

                // 250 background points at random screen positions within larg by alt. The values
                // from loadoptions must already be set.
                px = new parallax[250];
                for (int i = 0; i < px.Length; i++)
                {
                    px[i] = new parallax();
                    px[i].position.X = rnd.Next(larg);
                    px[i].position.Y = rnd.Next(alt);

                    // Later tests overwrite earlier ones, so a multiple of 5 gets 0.5, other
                    // multiples of 3 get 0.35, and remaining even indices get 0.2. Example: 6
                    // gives 0.35 and 10 gives 0.5. Indices such as 7 keep parallax's default mult.
                    if (i % 2 == 0)
                    {
                        px[i].mult = 0.2f;
                    }

                    if (i % 3 == 0)
                    {
                        px[i].mult = 0.35f;
                    }
                    if (i % 5 == 0)
                    {
                        px[i].mult = 0.5f;
                    }
                }
                diffx = 0;
                diffy = 0;

                // One warning lists every animation path that fell back to the placeholder.
                if (countmiss != 0)
                {
                    MessageBox.Show("Missing animation file/s: \n" + missanim, "Alone editor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch
            {
                // The reader is closed, and the fallback level is loaded and fully initialised.
                // The message is shown after that, and it reports lineerror and conf from the
                // failed file.
                leggi.Close();
                loadlevel("content/levels/null.txt");
                MessageBox.Show("Format level not supported\nLine error: " + Convert.ToString(lineerror) + "\nError text: " + conf, "Alone", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Sized from planetcount. After a failed load, that count comes from the fallback
            // level.
            planetdependencies = new int[planetcount];
        }

        public void keycontroll()
        {

        }

        /// <summary>
        /// Reads six lines from cfg.txt in the current directory, in fixed order: shader version,
        /// post-processing, fullscreen, width, height, and a 16:9 flag. Convert.ToInt32 returns 0
        /// for a null string, so a short file leaves the remaining values at 0.
        /// </summary>
        public void loadoptions()
        {
            TextReader leggi = new StreamReader("cfg.txt");
            shaderversion = Convert.ToInt32(leggi.ReadLine());
            postprocessing = Convert.ToInt32(leggi.ReadLine());
            fullscreen = Convert.ToInt32(leggi.ReadLine());
            larg = Convert.ToInt32(leggi.ReadLine());
            alt = Convert.ToInt32(leggi.ReadLine());
            // Only the value 1 sets sedicinoni. Any other number clears it.
            if (Convert.ToInt32(leggi.ReadLine()) == 1)
            {
                sedicinoni = true;
            }
            else
            {
                sedicinoni = false;
            }
            leggi.Close();
        }

        /// <summary>
        /// Draws, at the cursor, a preview of the item type picked by selected. Values without a
        /// case draw nothing.
        /// </summary>
        public void editorshow() //Mostra il palnet attuale
        {
            switch (selected)
            {
                // Planet preview: the 256x256 texture tinted with pr, pgg and pb. It is skipped
                // when planettype is 7.
                case 0:
                    if (planettype != 7)
                    {
                        spriteBatch.Draw(p256, camera2d.getRenderPos(pgposition, zoom), new Rectangle(0, 0, 256, 256), new Color(pr, pgg, pb), 0, new Vector2(0, 0), zoom, SpriteEffects.None, 0);
                    }
                    break;
                case 1:
                    spriteBatch.Draw(miniplanet, camera2d.getRenderPos(pgposition, zoom), new Rectangle(0, 0, 18, 18), Color.White, 0, new Vector2(0, 0), zoom, SpriteEffects.None, 0);
                    break;
                case 3:
                    // Frames are 32-pixel columns across tempanim. The preview steps one frame
                    // each time framestep is a multiple of changeframetemp, then wraps. Example: a
                    // width of 128 gives frames 0 to 3, then back to 0.
                    if (framestep % changeframetemp == 0)
                    {
                        frameanimtemp++;
                        if (frameanimtemp > tempanim.Width / 32 - 1)
                        {
                            frameanimtemp = 0;
                        }
                    }
                    // Strip mode draws one frame with its top-left corner 16 left and 32 above the
                    // cursor. Whole-image mode draws the full texture with its top-left corner at
                    // the cursor. Both use rotanimtemp.
                    if (!tempwholeimage)
                    {
                        spriteBatch.Draw(tempanim, camera2d.getRenderPos(new Vector2(pgposition.X - 16, pgposition.Y - 32), zoom), new Rectangle(32 * frameanimtemp, 0, 32, tempanim.Height), Color.White, MathHelper.ToRadians(rotanimtemp), new Vector2(0, 0), zoom, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(tempanim, camera2d.getRenderPos(new Vector2(pgposition.X, pgposition.Y), zoom), new Rectangle(0, 0, tempanim.Width, tempanim.Height), Color.White, MathHelper.ToRadians(rotanimtemp), new Vector2(0, 0), zoom, SpriteEffects.None, 0);
                    }
                    break;
                // 28x28 preview with its top-left corner at the cursor.
                case 5:
                    spriteBatch.Draw(gommino, camera2d.getRenderPos(pgposition, zoom), new Rectangle(0, 0, 28, 28), Color.White, 0, new Vector2(0, 0), zoom, SpriteEffects.None, 0);
                    break;
            }
        }

        #endregion
    }
}
