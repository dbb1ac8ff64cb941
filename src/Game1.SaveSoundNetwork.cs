/*
 * Saves and loads levels, plays sound cues and MP3 music, and keeps two game instances in sync
 * over a Lidgren network link, all as members of the shared Game1 state. savelevel writes level
 * fields as bracketed section tags, each followed by fixed lines of slash-separated values. alonet
 * downloads a level list and its files, then loads one at random through alonetlevel.
 * UpdateNetwork is called repeatedly: it pumps the client or server created by ClientClicked or
 * HostClicked, passes incoming text to HandleNetworkingMessage, and sends the local player's
 * state. The mp3 methods share one audior player and the canmp3fade flag.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Lidgren.Library.Network;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
namespace Prova
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Overwrites the file at path. Float coordinates go through Convert.ToInt32, which rounds
        /// to the nearest integer with ties to even, so 12.5 is written as 12 and 13.5 as 14. The
        /// order of sections and lines sets the file layout, so any reader of these files depends
        /// on it.
        /// </summary>
        public void savelevel(string path)
        {
            TextWriter avanzamento = new StreamWriter(path);
            avanzamento.WriteLine("[tdz]");
            avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(thedeadzone.Y)));
            avanzamento.WriteLine("[meteo]");
            avanzamento.WriteLine(Convert.ToString(tempselect));
            foreach (planetsobj a in planets)
            {
                avanzamento.WriteLine("[planet]");
                avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(a.position.X)) + "/" + Convert.ToString(Convert.ToInt32(a.position.Y)));
                // For every planet these two lines hold the same fixed text, whatever the planet's
                // own state.
                avanzamento.WriteLine("true");
                avanzamento.WriteLine("256");
                // One line holding rotindex, vel, type, dist and dir, in that order and separated
                // by slashes.
                avanzamento.WriteLine(Convert.ToString(a.rotindex) + "/" + Convert.ToString(a.vel) + "/" + Convert.ToString(a.type) + "/" + Convert.ToString(Convert.ToInt32(a.dist)) + "/" + Convert.ToString(Convert.ToInt32(a.dir)));
                avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(a.rotpoint.X)) + "/" + Convert.ToString(Convert.ToInt32(a.rotpoint.Y)));
            }
            foreach (pianetini b in stars)
            {
                avanzamento.WriteLine("[mini]");
                avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(b.position.X)) + "/" + Convert.ToString(Convert.ToInt32(b.position.Y)));
            }
            foreach (windobj c in wind)
            {
                avanzamento.WriteLine("[wind]");
                // The wind's right value goes on its own line, before the position and size lines.
                avanzamento.WriteLine(Convert.ToString(c.right));
                avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(c.position.X)) + "/" + Convert.ToString(Convert.ToInt32(c.position.Y)));
                avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(c.size.X)) + "/" + Convert.ToString(Convert.ToInt32(c.size.Y)));
            }
            foreach (animobj d in anim)
            {
                avanzamento.WriteLine("[anim]");
                avanzamento.WriteLine(d.path);
                avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(d.position.X)) + "/" + Convert.ToString(Convert.ToInt32(d.position.Y)));
                // Fixed "true" lines fill the same positions in every anim entry; updateframe and
                // rotation are rounded to integers.
                avanzamento.WriteLine("true");
                avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(d.updateframe)));
                avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(d.rotation)));
                avanzamento.WriteLine(Convert.ToString(d.wholeimage));
                avanzamento.WriteLine("true");
            }
            foreach (obstacle f in obstacles)
            {
                avanzamento.WriteLine("[obstacle]");
                avanzamento.WriteLine(Convert.ToString(f.type));
                avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(f.position.X)) + "/" + Convert.ToString(Convert.ToInt32(f.position.Y)));
                // Joins temp with slashes and no trailing slash, so {1,2,3} becomes "1/2/3"; an
                // empty temp leaves an empty line.
                for (int i = 0; i < f.temp.Length; i++)
                {
                    avanzamento.Write(f.temp[i]);
                    if (i != f.temp.Length - 1)
                    {
                        avanzamento.Write("/");
                    }
                }
                // Ends the temp line by hand, since the loop above used Write instead of
                // WriteLine.
                avanzamento.Write("\n");
                avanzamento.WriteLine(f.path);
            }
            foreach (secret sec in segreti)
            {
                avanzamento.WriteLine("[secret]");
                avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(sec.position.X)) + "/" + Convert.ToString(Convert.ToInt32(sec.position.Y)));
            }
            foreach (plcobj g in mutator)
            {
                avanzamento.WriteLine("[plc]");
                avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(g.position.X)) + "/" + Convert.ToString(Convert.ToInt32(g.position.Y)));
            }
            // Single sections follow the repeated lists; each one appears exactly once, whatever
            // the list counts are.
            avanzamento.WriteLine("[shader]");
            avanzamento.WriteLine(Convert.ToString(rendertype2));
            avanzamento.WriteLine(Convert.ToString(bloomq));
            avanzamento.WriteLine("[startposition]");
            avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(startposition.X)) + "/" + Convert.ToString(Convert.ToInt32(startposition.Y)));
            avanzamento.WriteLine("[endposition]");
            avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(endposition.X)) + "/" + Convert.ToString(Convert.ToInt32(endposition.Y)));
            avanzamento.WriteLine("[background]");
            avanzamento.WriteLine(Convert.ToInt32(backint));
            avanzamento.WriteLine("[checkpoint]");
            avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(positioncheck.X)) + "/" + Convert.ToString(Convert.ToInt32(positioncheck.Y)));
            avanzamento.WriteLine("[misc]");
            // First misc line: sr, sg, sb, specq and speculardirection; the second holds pr, pgg,
            // pb and solidq.
            avanzamento.WriteLine(Convert.ToString(sr) + "/" + Convert.ToString(sg) + "/" + Convert.ToString(sb) + "/" + Convert.ToString(specq) + "/" + Convert.ToString(speculardirection));
            avanzamento.WriteLine(Convert.ToString(pr) + "/" + Convert.ToString(pgg) + "/" + Convert.ToString(pb) + "/" + Convert.ToString(solidq));
            // The grass and obscure flags are written as bare "true"/"false" lines under [misc],
            // with no tag of their own.
            if (grassvisible == true)
            {
                avanzamento.WriteLine("true");
            }
            else
            {
                avanzamento.WriteLine("false");
            }

           if (obscure == true)
            {
                avanzamento.WriteLine("true");

            }
            else
            {
                avanzamento.WriteLine("false");
            }
           // Events come last. Each entry holds position, type, text, distance, the originalactive
           // flag, duration, whenevnumb and canpassev, in that order.
           foreach (Events ev in eventi)
           {
               avanzamento.WriteLine("[event]");
               avanzamento.WriteLine(Convert.ToString(Convert.ToInt32(ev.position.X)) + "/" + Convert.ToString(Convert.ToInt32(ev.position.Y)));
               avanzamento.WriteLine(Convert.ToString(ev.type));
               avanzamento.WriteLine(ev.text);
               avanzamento.WriteLine(Convert.ToString(ev.distance));
               if (ev.originalactive == true)
               {
                   avanzamento.WriteLine("true");
               }
               else
               {
                   avanzamento.WriteLine("false");
               }
               avanzamento.WriteLine(Convert.ToString(ev.duration));
			   avanzamento.WriteLine(Convert.ToString(ev.whenevnumb));
               if (ev.canpassev == true)
               {
                   avanzamento.WriteLine("true");
               }
               else
               {
                   avanzamento.WriteLine("false");

               }

           }


            avanzamento.Close();
        }
        /// <summary>
        /// Draws a single "download" frame and then blocks while it fetches files. The first line
        /// of the remote list gives a count n, and files 0.txt through n-1.txt are saved into the
        /// local alonet folder. Any failure along the way shows a message box and leaves gametype
        /// unchanged.
        /// </summary>
        public void alonet()
        {
            try
            {
                this.graphics.GraphicsDevice.Clear(Color.Black);
                spriteBatch.Begin();
                spriteBatch.Draw(background, Vector2.Zero, Color.White);
                spriteBatch.Draw(p256, new Vector2(17f * 16f, 10.75f * 16f), Color.White);
                spriteBatch.DrawString(font, "Download livelli", new Vector2(300, 500), Color.White);
                spriteBatch.End();
                Client.DownloadFile("http://levelserver.example/alonet/files.txt", Application.StartupPath + "/files.txt");
                an = new StreamReader(Application.StartupPath + "/files.txt");
                numtxt = Convert.ToInt32(an.ReadLine());
                an.Close();
                for (int i = 0; i < numtxt; i++)
                {
                    Client.DownloadFile("http://levelserver.example/alonet/" + i + ".txt", Application.StartupPath + "/content/levels/alonet/" + i + ".txt");
                }
                // The level count comes from the files actually in the folder, so files left there
                // from earlier downloads also count.
                filenames = Directory.GetFiles(Application.StartupPath + "/content/levels/alonet");
                alonetlevels = filenames.Length;
                intfile = rnd.Next(filenames.Length);
                alonetlevel();
                gametype = 0;
                File.Delete(Application.StartupPath + "/files.txt");
            }
            catch
            {
                MessageBox.Show("Unhandled error");
            }
        }
        /// <summary>
        /// Picks a number from 0 to alonetlevels-1 and loads the file with that name, so files in
        /// the folder must be named 0.txt, 1.txt and so on.
        /// </summary>
        public void alonetlevel()
        {
            loadlevel(Application.StartupPath + "/content/levels/alonet/" + Convert.ToString(rnd.Next(alonetlevels)) + ".txt");
        }
        /// <summary>
        /// Gets a fresh cue from the sound bank and starts it. The cue is stored under its name,
        /// replacing any earlier cue of that name, so Stop(string) can reach it later.
        /// </summary>
        public Cue Play(string Name)
        {
            Cue c = soundBank.GetCue(Name);
            c.Play();
            cues[Name] = c;
            return c;
        }

        public static void Stop(Cue cue)
        {
            cue.Stop(AudioStopOptions.Immediate);
        }
        /// <summary>
        /// Stops the last cue that Play stored under this name; if none is stored, it stops a newly
        /// fetched cue from the bank instead.
        /// </summary>
        public Cue Stop(string Name)
        {
            Cue cue = cues.ContainsKey(Name) ? cues[Name] : soundBank.GetCue(Name);
            cue.Stop(AudioStopOptions.Immediate);
            return cue;
        }

        /// <summary>
        /// Called once per frame. It draws the logo over the whole screen while lowering its alpha
        /// by one, and switches to gametype 0 when the alpha reaches zero.
        /// </summary>
        public void titlescreen()
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            alphaw--;
            if (alphaw == 0)
            {
                gametype = 0;
            }
            spriteBatch.Draw(logo, new Rectangle(0, 0, larg, alt), new Color(255, 255, 255, alphaw));
            spriteBatch.End();
        }

        /// <summary>
        /// Creates the server, listening on port 12345 with room for 32 connections. The ServerName
        /// set here is the name that _client_ServerDiscovered checks before it connects.
        /// </summary>
        public void HostClicked()
        {
            _nac = new NetAppConfiguration("XNARandyWalking", 12345)
            {
                MaximumConnections = 32,
                ServerName = "XNARandyWalking!",
                ReceiveBufferSize = 32555
            };
            _log = new NetLog();
            _server = new NetServer(_nac, _log);
            _server.StatusChanged += server_StatusChanged;
        }

        /// <summary>
        /// Creates a client that logs to Client.html and looks for a server on the local machine,
        /// on the port the host uses. It connects later, from the discovery event.
        /// </summary>
        public void ClientClicked()
        {
            _nac = new NetAppConfiguration("XNARandyWalking");
            _log = new NetLog()
            {
                IgnoreTypes = NetLogEntryTypes.None,
                IsOutputToFileEnabled = true,
                OutputFileName = "Client.html"
            };
            _client = new NetClient(_nac, _log);
            _client.StatusChanged += client_StatusChanged;
            _client.Configuration.ApplicationIdentifier = "XNARandyWalking";
            _client.ServerDiscovered += _client_ServerDiscovered;
            _client.DiscoverKnownServer("localhost", 12345);
        }

        private void _client_ServerDiscovered(object sender, NetServerDiscoveredEventArgs e)
        {
            // Joins only a server that reports the exact name HostClicked sets.
            if (e.ServerInformation.ServerName == "XNARandyWalking!")
                _client.Connect(e.ServerInformation.RemoteEndpoint.Address, e.ServerInformation.RemoteEndpoint.Port);
        }
        private void client_StatusChanged(object sender, NetStatusEventArgs e)
        {
            // The together flag tracks whether a peer is linked. The client sets it once it is
            // fully connected.
            if (e.Connection.Status == NetConnectionStatus.Connected)
            {
                together = true;
            }
            if (e.Connection.Status == NetConnectionStatus.Disconnected)
            {
                together = false;
            }
        }

        private void server_StatusChanged(object sender, NetStatusEventArgs e)
        {
            // The server sets together as soon as a connection begins connecting, before that
            // connection is fully established.
            if (e.Connection.Status == NetConnectionStatus.Connecting)
            {
                together = true;
            }
            if (e.Connection.Status == NetConnectionStatus.Disconnected)
            {
                together = false;
            }
        }

        /// <summary>
        /// Call once per frame. Heartbeat drives the Lidgren connection, and then every queued
        /// message is handled before the local state is sent. Messages go on the reliable unordered
        /// channel, so each one arrives but they can come out of order.
        /// </summary>
        public void UpdateNetwork()
        {
            NetMessage message;
            if (_client != null)
            {
                _client.Heartbeat();
                while ((message = _client.ReadMessage()) != null)
                {
                    HandleNetworkingMessage(message);
                }
                int ombranetemp = 0;
                if (ombr == true)
                {
                    ombranetemp = 1;
                }
                message = new NetMessage();
                // Payload "x/y/rotation/animZ/animX/shadow", with the shadow flag as 0 or 1. For
                // example, a player at (100.4, 50.6) with ombr set sends "100/51/…/1".
                message.Write(Convert.ToString(Convert.ToInt32(pgposition.X)) + "/" + Convert.ToString(Convert.ToInt32(pgposition.Y)) + "/" + Convert.ToString(rotation) + "/" + Convert.ToString(Convert.ToInt32(animation.Z)) + "/" + Convert.ToString(Convert.ToInt32(animation.X)) + "/" + Convert.ToString(ombranetemp));
                _client.SendMessage(message, NetChannel.ReliableUnordered);

            }

            if (_server != null)
            {
                _server.Heartbeat();
                int ombranetemp = 0;
                if (ombr == true)
                {
                    ombranetemp = 1;
                }
                while ((message = _server.ReadMessage()) != null)
                {
                    HandleNetworkingMessage(message);
                }

                message = new NetMessage();
                message.Write(Convert.ToString(Convert.ToInt32(pgposition.X)) + "/" + Convert.ToString(Convert.ToInt32(pgposition.Y)) + "/" + Convert.ToString(rotation) + "/" + Convert.ToString(Convert.ToInt32(animation.Z)) + "/" + Convert.ToString(Convert.ToInt32(animation.X)) + "/" + Convert.ToString(ombranetemp));
                // The same message goes to each connection whose status is Connected; other
                // connections are skipped.
                foreach (NetConnection connection in _server.Connections)
                {
                    if (connection != null && connection.Status == NetConnectionStatus.Connected)
                        _server.SendMessage(message, connection, NetChannel.ReliableUnordered);
                }
            }
        }

        /// <summary>
        /// Parses the six slash-separated fields into the net* fields that describe the remote
        /// player. A message with fewer than six fields, or one that isn't numeric, throws, and the
        /// exception reaches the caller.
        /// </summary>
        public void HandleNetworkingMessage(NetMessage msg)
        {
                try
                {
                    String i = msg.ReadString();
                    string[] valss = i.Split('/');
                    netpositionomino.X = Convert.ToInt32(valss[0]);
                    netpositionomino.Y = Convert.ToInt32(valss[1]);
                    netrotation = (float)Convert.ToDouble(valss[2]);
                    netanimation.Z = Convert.ToInt32(valss[3]);
                    netanimation.X = Convert.ToInt32(valss[4]);
                    netombri = Convert.ToInt32(valss[5]);
                }
                catch (Exception)
                { throw; }

            }

        /// <summary>
        /// Lowers the MP3 volume by value on each call until it is no longer above -9900, then
        /// stops and releases the player. With value 50, starting at 0, it takes 198 calls to reach
        /// -9900, and the player stops on call 199. If the player has already stopped, only the
        /// reference is cleared.
        /// </summary>
        public void mp3fade(int value)
        {
            if (audior != null)
            {
                if (audior.Playing == true)
                {
                    if (audior.Volume > -9900)
                    {
                        audior.Volume -= value;
                    }
                    else
                    {
                        canmp3fade = false;
                        audior.Stop();
                        audior.Dispose();
                        audior = null;

                    }
                }
                else
                {
                    canmp3fade = false;

                    audior = null;
                }
            }
        }
        public void mp3pause()
        {
            if (audior != null)
            {
                audior.Pause();
            }
        }

        public void mp3resume()
        {
            if (audior != null)
            {
                audior.Play();
            }
        }
        /// <summary>
        /// Stops and disposes any current track first, then opens content\sound\name with autoplay
        /// on. It clears canmp3fade so that a fade already under way does not touch the new track.
        /// </summary>
        public void mp3play(string name)
        {
            canmp3fade = false;
            if (audior != null)
            {
                audior.Stop();
                audior.Dispose();
            }
            audior = new Microsoft.DirectX.AudioVideoPlayback.Audio("content\\sound\\"+name, true);
        }
        /// <summary>
        /// Restarts event playback: it begins fading the music with a step of 50 and restores each
        /// event's active flag from its saved originalactive value.
        /// </summary>
        public void resetevent()
        {
            canmp3fade = true;
            framestep = 0;
            mp3fade(50);
            foreach (Events ev in eventi)
            {
                ev.active = ev.originalactive;
            }
        }
        /// <summary>
        /// Moves value by type each call and clears fadeshader once value has passed limit in the
        /// direction of travel. A negative type cast to byte wraps, so type -1 becomes 255 and
        /// value += 255 lowers value by one, for example 10 to 9.
        /// </summary>
        public void fshader(byte limit, ref byte value, int type)
        {
            if (type > 0)
            {
                if (value < limit)
                {
                    fadeshader = false;
                }
            }
            if (type < 0)
            {
                if (value > limit)
                {
                    fadeshader = false;
                }
            }
            value += (byte)type;
        }
    }
    /// <summary>
    /// Holds the state of one piece of grass: position, current and starting angle, alpha, mode,
    /// number and the index of its planet.
    /// </summary>
    internal class grassobj
    {
        public Vector2 position = Vector2.Zero;
        public float angle = 00;
        public byte alpha = 255;
        public float originalangle = 00;
        public int mode = 1;
        public int number = 0;
        public int planetindex = 0;
    }
    /// <summary>
    /// A small star-field object with a position, an animation frame and active/visible flags,
    /// which start as true.
    /// </summary>
    internal class pianetini
    {
        public Vector2 position;
        public int frame;
        public bool active = true;
        public bool visible = true;
    }
}
