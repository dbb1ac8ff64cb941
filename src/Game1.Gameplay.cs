/*
 * Draws one frame of play and also advances part of the world state, since gameplay() both updates
 * and renders. When postprocessing is above zero the world is first drawn into the render target
 * render, then shrunk into render2 through an optional shader pass, then stretched back to the
 * screen through a second pass, with render laid over again at alpha bloomq. Screen-space layers
 * come after that: rain, darkening, letterbox bars, the main menu, editor tools and the pause
 * overlay. Planet motion, mutator type swaps, animation frames and several fade values are changed
 * while drawing, so the order of steps decides what each frame shows.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;


namespace Prova
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        
        /// <summary>
        /// Each sprite batch is begun and ended before the render target changes, and the world
        /// pass ends before render's texture is read back.
        /// </summary>
        private void gameplay() {
            // The magenta clear fills every pixel of render that the world pass leaves empty.
            if (postprocessing > 0) {
                graphics.GraphicsDevice.SetRenderTarget(0,render);
                graphics.GraphicsDevice.Clear(new Color(255, 0, 255));
            }
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            // Without sedicinoni the background is stretched over the whole screen.
            if (!sedicinoni) spriteBatch.Draw(background, new Rectangle(0, 0, larg, alt), Color.White); //////////
            // With sedicinoni the background is drawn twice side by side, each copy 4:3 at full
            // height; at alt 720 each is 960 wide, covering x 0 to 1920.
            if (sedicinoni) spriteBatch.Draw(background, new Rectangle(0, 0, alt*4/3, alt), Color.White);
            if (sedicinoni) spriteBatch.Draw(background, new Rectangle(alt * 4/3, 0, alt * 4 / 3, alt), Color.White);
            //paralax
            foreach (parallax parallaxobj in px) {
                // The multiplier is matched exactly as a float, so a parallax object with any
                // value other than 0.2, 0.35 or 0.5 is not drawn.
                if (parallaxobj.mult == 0.2f) {
                    spriteBatch.Draw(parallaxtex1, parallaxobj.position, Color.White);
                }
                if (parallaxobj.mult == 0.35f || parallaxobj.mult == 0.5f) {
                    spriteBatch.Draw(parallaxtex2, parallaxobj.position, Color.White);
                }
            }
            //grass & wind
            if (grassvisible) {
                if (cangrasso) {
                    foreach (grassobj gra in grasso) {
                        
                        // Grass positions are relative to their planet, and planetindex counts
                        // from 1, hence the -1. Only blades within 2000 units of the player are
                        // considered.
                        if (Vector2.Distance(pgposition, new Vector2(gra.position.X + planets[gra.planetindex - 1].position.X, gra.position.Y + planets[gra.planetindex - 1].position.Y)) < 2000f) {
                            // Above zoom 0.8 every blade is drawn. The origin (3,16) is the root
                            // of the 7x16 blade, so it turns about its base, 90 degrees past its
                            // stored angle.
                            if (zoom > 0.8) spriteBatch.Draw(grass, camera2d.getRenderPos(new Vector2(gra.position.X + planets[gra.planetindex - 1].position.X, gra.position.Y + planets[gra.planetindex - 1].position.Y), zoom), new Rectangle(0, 0, 7, 16), Color.White, MathHelper.ToRadians(gra.angle + 90f), new Vector2(3f, 16f), zoom, SpriteEffects.None, 0f);
                            // Zoom bands thin the grass: at zoom 0.45 grassmod becomes 3 and only
                            // blades whose number divides by 3 pass the check below. Outside these
                            // bands grassmod keeps its last value.
                            if (zoom < 0.8f && zoom > 0.5f) { grassmod = 2; }
                            if (zoom < 0.5f && zoom > 0.4f) { grassmod = 3; }
                            if (zoom < 0.4f && zoom > 0.2f) { grassmod = 4; }
                            if (gra.number % grassmod == 0) spriteBatch.Draw(grass, camera2d.getRenderPos(new Vector2(gra.position.X + planets[gra.planetindex - 1].position.X, gra.position.Y + planets[gra.planetindex - 1].position.Y), zoom), new Rectangle(0, 0, 7, 16), Color.White, MathHelper.ToRadians(gra.angle + 90f), new Vector2(3f, 16f), zoom, SpriteEffects.None, 0f);
                        }
                    }
                }
            }
            foreach (windobj windo in wind) {
                // Every 15th frame the wind animation moves to the next 32-pixel frame and wraps
                // after the last frame of windl.
                if (framestep % 15 == 0) { windo.animwind.X += 1f; if (windo.animwind.X > windl.Width / 32 - 1) windo.animwind.X = 0; }
                // The wind area is tiled with squares of 32*windmolt world units, and only tiles
                // whose screen position lies between -40*zoom and the screen edge are drawn. right
                // == 1 on the next line draws the same tiles mirrored.
                if (windo.right == 0) for (int i = 0; i < windo.size.X / (32 * windmolt); i++) for (int i2 = 0; i2 < windo.size.Y / (32 * windmolt); i2++) { tempvector = new Vector2(windo.position.X + i * (32 * windmolt), windo.position.Y + i2 * (32 * windmolt)); if (camera2d.getRenderPos(tempvector, zoom).X > 40f * zoom * -1 && camera2d.getRenderPos(tempvector, zoom).X < larg) { if (camera2d.getRenderPos(tempvector, zoom).Y > 40f * zoom * -1 && camera2d.getRenderPos(tempvector, zoom).Y < alt) spriteBatch.Draw(windl, camera2d.getRenderPos(new Vector2(windo.position.X + i * (32 * windmolt), windo.position.Y + i2 * (32 * windmolt)), zoom), new Rectangle((int)(32 * windo.animwind.X), 0, 32, 32), Color.White, 0f, Vector2.Zero, zoom * windmolt, SpriteEffects.None, 0f); } }
                if (windo.right == 1) for (int i = 0; i < windo.size.X / (32 * windmolt); i++) for (int i2 = 0; i2 < windo.size.Y / (32 * windmolt); i2++) { tempvector = new Vector2(windo.position.X + i * (32 * windmolt), windo.position.Y + i2 * (32 * windmolt)); if (camera2d.getRenderPos(tempvector, zoom).X > 40f * zoom * -1 && camera2d.getRenderPos(tempvector, zoom).X < larg) { if (camera2d.getRenderPos(tempvector, zoom).Y > 40f * zoom * -1 && camera2d.getRenderPos(tempvector, zoom).Y < alt) spriteBatch.Draw(windl, camera2d.getRenderPos(new Vector2(windo.position.X + i * (32 * windmolt), windo.position.Y + i2 * (32 * windmolt)), zoom), new Rectangle((int)(32 * windo.animwind.X), 0, 32, 32), Color.White, 0f, Vector2.Zero, zoom * windmolt, SpriteEffects.FlipHorizontally, 0f); } }
            }
            // windmolt is chosen after the wind is drawn, so it takes effect next frame. At zoom
            // 0.4 tiles become 64 units drawn at scale zoom*2, which keeps the tile count down
            // when zoomed out. Values exactly on a band edge leave windmolt as it was.
            if (zoom > 0.7f) { windmolt = 1; } if (zoom < 0.7f && zoom > 0.5f) { windmolt = 1; } if (zoom < 0.5f && zoom > 0.3f) { windmolt = 2; } if (zoom < 0.3f && zoom > 0.1f) { windmolt = 3; } if (zoom < 0.1f) { windmolt = 6; }
            //finita grass
            foreach (plcobj mutatorr in mutator) { foreach (planetsobj plan in planets) { if (Vector2.Distance(new Vector2(plan.position.X + plan.radius, plan.position.Y + plan.radius), mutatorr.position) < plan.radius + 2) { switch (plan.type) { case 4: plan.type = 3; break; case 1: plan.cangodown = false; break; case 3: plan.type = 4; break; case 6: plan.type = 5; break; case 5: plan.type = 6; break; } } } }
            // Planet movement is skipped entirely while paused.
            if (!pause) foreach (planetsobj planet in planets) {
                    // Type 7 planets orbit while planettype is not 7.
                    if (planet.type == 7 && planettype != 7) {
                        // Each frame adds or subtracts 0.5 degrees depending on dir, so a full
                        // orbit takes 720 frames.
                        if (planet.dir == 1) { planet.rotation += 0.5f; } else planet.rotation -= 0.5f;
                        // The orbit radius is half of dist, measured from the top-left position of
                        // planets[rotindex].
                        planet.position.X = (float)(planets[planet.rotindex].position.X + Math.Cos(MathHelper.ToRadians(planet.rotation)) * (planet.dist / 2));
                        planet.position.Y = (float)(planets[planet.rotindex].position.Y + Math.Sin(MathHelper.ToRadians(planet.rotation)) * (planet.dist / 2));
                        // gplanet follows whichever moving planet the player stands on, within
                        // radius + 16 for orbiting planets and radius + 2 for the others.
                        if (Vector2.Distance(pgposition, new Vector2(planet.position.X + planet.radius, planet.position.Y + planet.radius)) < planet.radius + 16) gplanet = planet.position;
                    }
                    // Type 6 rises and type 5 falls by vel each frame; type 4 moves right and type
                    // 3 left.
                    if (planet.type == 6) { planet.position.Y -= planet.vel; if (Vector2.Distance(pgposition, new Vector2(planet.position.X + planet.radius, planet.position.Y + planet.radius)) < planet.radius + 2) gplanet = planet.position; }
                    if (planet.type == 5) { planet.position.Y += planet.vel; if (Vector2.Distance(pgposition, new Vector2(planet.position.X + planet.radius, planet.position.Y + planet.radius)) < planet.radius + 2) gplanet = planet.position; }
                    if (planet.type == 4) { planet.position.X += planet.vel; if (Vector2.Distance(pgposition, new Vector2(planet.position.X + planet.radius, planet.position.Y + planet.radius)) < planet.radius + 2) gplanet = planet.position; }
                    if (planet.type == 3) { planet.position.X -= planet.vel; if (Vector2.Distance(pgposition, new Vector2(planet.position.X + planet.radius, planet.position.Y + planet.radius)) < planet.radius + 2) gplanet = planet.position; }
                    // Type 1 sinks by vel while the player is on it and cangodown holds. If
                    // tipexit is set it is cleared and the loop breaks, so planets after this one
                    // are not updated this frame. Once the player leaves, the planet rises 0.3 per
                    // frame, is clamped to originalposition and may sink again.
                    if (planet.type == 1) { if (Vector2.Distance(pgposition, new Vector2(planet.position.X + planet.radius, planet.position.Y + planet.radius)) < planet.radius + 2) { if (planet.cangodown) { planet.position.Y += planet.vel; gplanet = planet.position; } if (tipexit) { tipexit = false; break; } } else { if (planet.position.Y > planet.originalposition.Y) { planet.position.Y -= 0.3f; if (!planet.cangodown) planet.cangodown = true; } if (planet.position.Y < planet.originalposition.Y) { planet.position.Y = planet.originalposition.Y; } } }
                    // Type 2 sinks 0.5 per frame while stood on and has no return path.
                    if (planet.type == 2) { if (Vector2.Distance(pgposition, new Vector2(planet.position.X + planet.radius, planet.position.Y + planet.radius)) < planet.radius + 2) { planet.position.Y += 0.5f; gplanet = planet.position; } }
                } if (backint == 0) spriteBatch.Draw(backlayer, new Rectangle(0, 0, larg, alt), new Color(255, 255, 255, (byte)(255 - alight))); spriteBatch.Draw(end, camera2d.getRenderPos(new Vector2(endposition.X + 120, endposition.Y + 120), zoom), new Rectangle(0, 0, 350, 350), Color.White, MathHelper.ToRadians(endrotation), new Vector2(175f, 175f), zoom, SpriteEffects.None, 0f);
            foreach (planetsobj planet in planets) {
                // Planets are culled with a 256*zoom margin and drawn from three sets of textures.
                // Above zoom 0.5 the 256 set is used; between 0.1 and 0.5 the 128 set at scale
                // zoom*2; below 0.1 the 64 set at zoom*4. The doubled and quadrupled scales give
                // all three the same on-screen size. The specular layer is turned about the planet
                // centre, position + 128.
                if (planet.visible == true) { if (camera2d.getRenderPos(planet.position, zoom).X > 256 * zoom * -1 && camera2d.getRenderPos(planet.position, zoom).X < larg) { if (camera2d.getRenderPos(planet.position, zoom).Y > 256 * zoom * -1 && camera2d.getRenderPos(planet.position, zoom).Y < alt) { if (zoom > 0.5f) { spriteBatch.Draw(p256, camera2d.getRenderPos(planet.position, zoom), new Rectangle(0, 0, 256, 256), new Color(pr, pgg, pb), 0f, Vector2.Zero, zoom, SpriteEffects.None, 0f); spriteBatch.Draw(specular, camera2d.getRenderPos(new Vector2(planet.position.X + 128f, planet.position.Y + 128), zoom), new Rectangle(0, 0, 256, 256), new Color(sr, sg, sb, specq), MathHelper.ToRadians(speculardirection), new Vector2(128, 128), zoom, SpriteEffects.None, 1f); spriteBatch.Draw(specularplanet, camera2d.getRenderPos(planet.position, zoom), new Rectangle(0, 0, 256, 256), new Color(pr, pgg, pb, solidq), 0f, Vector2.Zero, zoom, SpriteEffects.None, 1f); } if (zoom < 0.5f && zoom > 0.1f) { spriteBatch.Draw(p128, camera2d.getRenderPos(planet.position, zoom), new Rectangle(0, 0, 256, 256), new Color(pr, pgg, pb), 0f, Vector2.Zero, zoom * 2, SpriteEffects.None, 0f); spriteBatch.Draw(specular128, camera2d.getRenderPos(new Vector2(planet.position.X + 128f, planet.position.Y + 128), zoom), new Rectangle(0, 0, 128, 128), new Color(sr, sg, sb, specq), MathHelper.ToRadians(speculardirection), new Vector2(128 / 2, 128 / 2), zoom * 2, SpriteEffects.None, 1f); spriteBatch.Draw(specularplanet128, camera2d.getRenderPos(planet.position, zoom), new Rectangle(0, 0, 128, 128), new Color(pr, pgg, pb, solidq), 0f, Vector2.Zero, zoom * 2, SpriteEffects.None, 1f); } if (zoom < 0.1f) { spriteBatch.Draw(p64, camera2d.getRenderPos(planet.position, zoom), new Rectangle(0, 0, 256, 256), new Color(pr, pgg, pb), 0f, Vector2.Zero, zoom * 4, SpriteEffects.None, 0f); spriteBatch.Draw(specular64, camera2d.getRenderPos(new Vector2(planet.position.X + 128f, planet.position.Y + 128), zoom), new Rectangle(0, 0, 64, 64), new Color(sr, sg, sb, specq), MathHelper.ToRadians(speculardirection), new Vector2(64 / 2, 64 / 2), zoom * 4, SpriteEffects.None, 1f); spriteBatch.Draw(specularplanet64, camera2d.getRenderPos(planet.position, zoom), new Rectangle(0, 0, 64, 64), new Color(pr, pgg, pb, solidq), 0f, Vector2.Zero, zoom * 4, SpriteEffects.None, 1f); } } } }
            }
            // The shadow takes the current rotation and is centred on the planet held in gplanet.
            if (rotplanet) { ombrrotation = rotation; spriteBatch.Draw(shadow, camera2d.getRenderPos(new Vector2(gplanet.X + 128f, gplanet.Y + 128f), zoom), new Rectangle(0, 0, 256, 256), Color.White, MathHelper.ToRadians(ombrrotation + 90f), new Vector2(128f, 128), zoom, SpriteEffects.None, 0f); }
            // Only the first square frame of miniplanet, sized by its height, is drawn.
            foreach (pianetini planet in stars) { if (planet.visible == true) { if (camera2d.getRenderPos(planet.position, zoom).X > 16f * zoom * -1 && camera2d.getRenderPos(planet.position, zoom).X < larg) { if (camera2d.getRenderPos(planet.position, zoom).Y > 16f * zoom * -1 && camera2d.getRenderPos(planet.position, zoom).Y < alt) spriteBatch.Draw(miniplanet, camera2d.getRenderPos(planet.position, zoom), new Rectangle(0, 0, miniplanet.Height, miniplanet.Height), Color.White, 0f, Vector2.Zero, zoom, SpriteEffects.None, 0f); } } }
            // At zoom 0.2 or less each obstacle is drawn with the 8x8 lodspunt texture at zoom*4,
            // which is 32 world units across.
            foreach (obstacle obst in obstacles) { if (camera2d.getRenderPos(obst.position, zoom).X > 40f * zoom * -1 && camera2d.getRenderPos(obst.position, zoom).X < larg) { if (camera2d.getRenderPos(obst.position, zoom).Y > 40f * zoom * -1 && camera2d.getRenderPos(obst.position, zoom).Y < alt) { if (zoom > 0.2f) spriteBatch.Draw(obtex, camera2d.getRenderPos(obst.position, zoom), new Rectangle(0, 0, obtex.Width, obtex.Height), Color.White, 0f, new Vector2(obtex.Width / 2, obtex.Height / 2), zoom, SpriteEffects.None, 0f); else spriteBatch.Draw(lodspunt, camera2d.getRenderPos(obst.position, zoom), new Rectangle(0, 0, 8, 8), Color.White, 0f, new Vector2(4, 4), zoom * 4, SpriteEffects.None, 0f);
             } } }
            if (grassvisible) {
                // Each smoke sprite is 16x16, turned about its centre and scaled by its own size
                // times zoom.
                if (smoke.Length > 0) foreach (smokeobj smok in smoke) {
                        spriteBatch.Draw(smoket, camera2d.getRenderPos(smok.position, zoom), new Rectangle(0, 0, 16, 16), new Color(255, 255, 255, smok.alpha), MathHelper.ToRadians(smok.rotation), new Vector2(8, 8), smok.size * zoom, SpriteEffects.None, 0f);
                    }
            }
            animationomino();
            // Collision is allowed again once the player is more than 32 units from the point
            // where it was turned off.
            if (Vector2.Distance(pgposition, pgpositioncancollide) > 32) cantcollide = false;
            // The umbrella origin (9,26) is the bottom centre of its 18x26 frame, so it swings
            // about the handle.
            if (ombr) { spriteBatch.Draw(ombrello, camera2d.getRenderPos(positionombrello, zoom), new Rectangle(0, 0, 18, 26), Color.White, MathHelper.ToRadians(ombrelloangle), new Vector2(9f, 26f), zoom, SpriteEffects.None, 0f); }
            // netombri == 1 draws a second umbrella offset (+6,-28) from netpositionomino.
            if (netombri == 1) spriteBatch.Draw(ombrello, camera2d.getRenderPos(new Vector2(netpositionomino.X + 6, netpositionomino.Y - 28), zoom), new Rectangle(0, 0, 18, 26), Color.White, MathHelper.ToRadians(ombrelloangle), new Vector2(9f, 26f), zoom, SpriteEffects.None, 0f);
            foreach (animobj animt in anim) {
                if (animt.active) {
                    if (animt.animate) {
                        // The frame index advances every updateframe frames and wraps after the
                        // last 32-pixel column of the sprite.
                        if (framestep % animt.updateframe == 0) { animt.animation.X += 1f; if (animt.animation.X > animt.sprite.Width / 32 - 1) animt.animation.X = 0; }
                        // The vertical cull margin adds the sprite height so that tall sprites
                        // leave the screen fully before they are skipped. Whole-image sprites
                        // below are drawn without culling.
                        if (!animt.wholeimage) { if (camera2d.getRenderPos(animt.position, zoom).X > 40f * zoom * -1 && camera2d.getRenderPos(animt.position, zoom).X < larg) { if (camera2d.getRenderPos(animt.position, zoom).Y > (40 + animt.sprite.Height) * zoom * -1 && camera2d.getRenderPos(animt.position, zoom).Y < alt) { spriteBatch.Draw(animt.sprite, camera2d.getRenderPos(animt.position, zoom), new Rectangle((int)(32 * animt.animation.X), 0, 32, animt.sprite.Height), Color.White, MathHelper.ToRadians(animt.rotation), new Vector2(9f, 26f), zoom, SpriteEffects.None, 0f); } } }
                        else { spriteBatch.Draw(animt.sprite, camera2d.getRenderPos(animt.position, zoom), new Rectangle(0, 0, animt.sprite.Width, animt.sprite.Height), Color.White, MathHelper.ToRadians(animt.rotation), new Vector2(9f, 26f), zoom, SpriteEffects.None, 0f); }
                    }
                }
            }

            // Weather sprites are placed in screen space, not through the camera, and are hidden
            // when tempselect is 2.
            if (tempselect != 2) foreach (tempo temper in meteo) {
                    spriteBatch.Draw(wheater, temper.position, Color.White);
                }
            // In the editor a red 2-pixel line marks the screen height of thedeadzone.
            if (editor) { spriteBatch.Draw(white, new Rectangle(0, (int)camera2d.getRenderPos(thedeadzone, zoom).Y, larg, 2), Color.Red);
                foreach (plcobj mutatorr in mutator) {
                    spriteBatch.Draw(plc, camera2d.getRenderPos(mutatorr.position, zoom), new Rectangle(0, 0, 32, 32), Color.White, 0f, Vector2.Zero, zoom, SpriteEffects.None, 0f);
                }

                foreach (Events evv in eventi) {
                    spriteBatch.Draw(eventtex, camera2d.getRenderPos(evv.position, zoom), new Rectangle(0, 0, 32, 32), Color.White, 0f, new Vector2(0, 0), zoom, SpriteEffects.None, 0f);
                }
                // Each event gets its array index written on it, giving the number it is known by
                // in the editor.
                if(editor) if (eventi.Length != 0) { for (int i = 0; i < eventi.Length; i++) spriteBatch.DrawString(font, Convert.ToString(i), camera2d.getRenderPos(eventi[i].position, zoom), Color.Black); }
            }

            foreach (secret sec in segreti)
            {
                // The book and the turning icon above it fade on their own alpha values; the icon
                // is turned about the centre of the 32x32 cell.
                spriteBatch.Draw(book, camera2d.getRenderPos(sec.position, zoom), new Rectangle(0, 0, 32, 32), new Color(255,255,255,sec.alpha), MathHelper.ToRadians(0), new Vector2(0, 0), zoom, SpriteEffects.None, 0f);
                spriteBatch.Draw(secrets, camera2d.getRenderPos(new Vector2(sec.position.X + 16, sec.position.Y + 16), zoom), new Rectangle(0, 0, 32, 32), new Color(255, 255, 255, sec.alpha2), MathHelper.ToRadians(sec.rotation), new Vector2(16, 16), zoom, SpriteEffects.None, 0f);
            }
            // The centre arrow fades in 15 per frame when zoomed out below 0.12 and fades out
            // otherwise; from 0 it reaches 255 in 17 frames.
            if (zoom < 0.12) {
                if (trasparrow < 255) trasparrow += 15;
            } else {
                if (trasparrow > 0) trasparrow -= 15;
            }
            //backlayer nel back

            if (backint == 0) spriteBatch.Draw(backlayer, new Rectangle(0, 0, larg, alt), new Color(255, 255, 255, alight));
            //fine back
            spriteBatch.End();

            //effects
            if (postprocessing > 0) {
                // render is unbound before it is read as a texture, then render2 becomes the
                // target.
                graphics.GraphicsDevice.SetRenderTarget(0, null);
                graphics.GraphicsDevice.SetRenderTarget(0, render2);
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.None);

                //draw di glow
                if (rendertype != 0) {
                    shader.Begin();
                    // rendertype picks the glow pass counting from 1, so rendertype 1 uses pass 0
                    // and 0 means no shader.
                    shader.CurrentTechnique.Passes[(rendertype)-1].Begin();
                }

                // The scene is shrunk to half width and height here and stretched back to full
                // screen when render2 is drawn, which spreads the shader result.
                spriteBatch.Draw(render.GetTexture(), new Rectangle(0, 0, larg / 2, alt / 2), Color.White);

                if (rendertype != 0) {
                    shader.CurrentTechnique.Passes[(rendertype)-1].End();
                    shader.End();
                }
                spriteBatch.End();

            graphics.GraphicsDevice.SetRenderTarget(0, null);
            //fine
            }
            
            // This batch draws to the back buffer, since render targets were unbound above.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.None);
            
            if (postprocessing > 0) { 
                shader.Begin();
                // rendertype2 has no zero case, so it must be 1 or more whenever postprocessing is
                // on.
                shader.CurrentTechnique.Passes[rendertype2 - 1].Begin();
                spriteBatch.Draw(render2.GetTexture(), new Rectangle(0, 0, larg, alt), Color.White); //////////
                // Inside the same pass backlayer is drawn three times, opaque below zoom 1.13 and
                // at alpha alight otherwise.
                if (backint == 0) { if (zoom < 1.13) { spriteBatch.Draw(backlayer, new Rectangle(0, 0, larg, alt), Color.White); spriteBatch.Draw(backlayer, new Rectangle(0, 0, larg, alt), Color.White); spriteBatch.Draw(backlayer, new Rectangle(0, 0, larg, alt), Color.White); } else { spriteBatch.Draw(backlayer, new Rectangle(0, 0, larg, alt), new Color(255, 255, 255, alight)); spriteBatch.Draw(backlayer, new Rectangle(0, 0, larg, alt), new Color(255, 255, 255, alight)); spriteBatch.Draw(backlayer, new Rectangle(0, 0, larg, alt), new Color(255, 255, 255, alight)); } } ////////
                shader.CurrentTechnique.Passes[rendertype2 - 1].End();
                shader.End();
            }
            spriteBatch.End();
            
            spriteBatch.Begin();
            // render is laid over the processed image at alpha bloomq.
            if (postprocessing > 0) spriteBatch.Draw(render.GetTexture(), new Rectangle(0, 0, larg, alt), new Color(255, 255, 255, bloomq));//////////
            // The arrow sits 8 left and 20 above the screen centre.
            spriteBatch.Draw(arrow, new Vector2(larg / 2 - 8, alt / 2 - 20), new Color(255, 255, 255, trasparrow));
            //fine bloom
            if (canrain) {
                // Rain is a fixed 25 by 20 grid of 32-pixel tiles, 800 by 640 pixels, using frame
                // raina and tilted 0.5 radians.
                for (int h = 0; h < 20; h++)
                    for (int r = 0; r < 25; r++) {
                        spriteBatch.Draw(rain, new Vector2(r * 32, h * 32), new Rectangle(32 * raina, 0, 32, 32), new Color(255, 255, 255, 128), 0.5f, new Vector2(0, 0), 1, SpriteEffects.None, 0f);
                    }
            }
            if (obscure) {
                // The overlay is drawn with the value computed on the previous frame.
                spriteBatch.Draw(light, new Rectangle(-150, -150, larg + 200, alt + 400), new Color(0, 0, 0, obscurevalue));
                // The clamp keeps darkness between 155 and 240: at zoom 0.5 and lightq 1 the
                // product is 50 and obscurevalue becomes 205.
                obscurevalue = Convert.ToByte(255 - MathHelper.Clamp(100 * zoom * lightq, 15, 100));
            }
            if (!mainmenu) spriteBatch.Draw(dot, camera2d.getRenderPos(positiondot, zoom), Color.White);
            if (!editor) {
                // The death and fade layers are drawn under the letterbox bars.
                if(dead) spriteBatch.Draw(white, new Rectangle(0, 0, larg, alt), new Color(0, 0, 0, deadalpha));
                if (fadeout || fadein) spriteBatch.Draw(white, new Rectangle(0, 0, larg, alt), new Color(255, 255, 255, fadeoutv));
                // The bars fill the height left after a 16:9 picture, half above and half below:
                // at 1280x1024 the picture is 720 high and each bar 152. The shade textures soften
                // their inner edges over 16 pixels.
                spriteBatch.Draw(white, new Rectangle(0, alt - (alt - larg * 9 / 16) / 2, larg, (alt - larg * 9 / 16) / 2), new Color(255, 255, 255, alphaw));
                spriteBatch.Draw(shaded, new Rectangle(0, (alt - larg * 9 / 16) / 2, larg, 16), new Color(255,255,255, alphaw));
                spriteBatch.Draw(white, new Rectangle(0, 0, larg, (alt - larg * 9 / 16) / 2), new Color(255, 255, 255, alphaw));
                spriteBatch.Draw(shade, new Rectangle(0, alt - (alt - larg * 9 / 16) / 2 - 16, larg, 16), new Color(255, 255, 255, alphaw));

                if (canoverlay) spriteBatch.Draw(overlayimage, new Rectangle(0, 0, larg, alt), Color.White);
            }
            // The main menu resets the player state and zoom every frame, so it holds for as long
            // as mainmenu is set.
            if (mainmenu) {
                alphaw = 255;
                animation.Z = 10; animation.X = 10; gravity = false; cantcollide = true; rotplanet = false; rotplanet = false; fly = true;
                // Each menu entry moves the dot to its own fixed world point.
                switch (menuselect) { case 0: positiondot.X = 215f; positiondot.Y = 231f; break; case 1: positiondot.X = -829f; positiondot.Y = -573f; break; case 2: positiondot.X = 1056f; positiondot.Y = -399f; break; case 3: positiondot.X = -650f; positiondot.Y = 1081f; break; case 4: positiondot.X = 1366f; positiondot.Y = 1132f; break; }
                timeidle = 300; zoom = 1;
                spriteBatch.Draw(white, new Vector2((larg - 524) / 4, 525), Color.White);
                spriteBatch.DrawString(font, "Alone", new Vector2((larg - 524) / 4 + 120, alt - 50), Color.Black);
                spriteBatch.DrawString(font, "Credits", new Vector2((larg - 524) / 4 + 240, alt-50), Color.Black);
                spriteBatch.DrawString(font, "Editor", new Vector2((larg - 524) / 4 + 360, alt - 50), Color.Black);
                spriteBatch.DrawString(font, "Alonet", new Vector2((larg - 524) / 4 + 480, alt - 50), Color.Black);
                spriteBatch.DrawString(font, "Quit", new Vector2((larg - 524) / 4 + 600, alt - 50), Color.Black);
                
                // Labels are 120 pixels apart and the cursor sits 10 pixels left of the label at
                // index menuselect, so 0 points to Alone.
                spriteBatch.DrawString(font, ">", new Vector2((larg - 524) / 4 + 110 + 120* menuselect, alt - 50), Color.Black);
            }
            // windt is the size of the wind area being dragged from windstart to the player
            // position and serves as the scale of a 1x1 texture below.
            windt.X = pgposition.X - windstart.X;
            windt.Y = pgposition.Y - windstart.Y;
            if (selected == 0&& (planettype == 7 && editor)) {
                // With no planet chosen (-1) the preview circles the player at tempdistpoint,
                // shifted back by the same amount. Otherwise it uses the half-distance orbit of
                // the type 7 update, so it shows where the planet will move.
                if (tempplanetindex == -1) {
                    prevposition.X = (float)(pgposition.X + Math.Cos(MathHelper.ToRadians(prevrottemp)) * tempdistpoint) - tempdistpoint;
                    prevposition.Y = (float)(pgposition.Y + Math.Sin(MathHelper.ToRadians(prevrottemp)) * tempdistpoint) - tempdistpoint;
                } else {
                    prevposition.X = (float)(planets[tempplanetindex].position.X + Math.Cos(MathHelper.ToRadians(prevrottemp)) * (tempdistpoint / 2));
                    prevposition.Y = (float)(planets[tempplanetindex].position.Y + Math.Sin(MathHelper.ToRadians(prevrottemp)) * (tempdistpoint / 2));
                }
                spriteBatch.Draw(p256, camera2d.getRenderPos(prevposition, zoom), new Rectangle(0, 0, 256, 256), Color.White, 0f, Vector2.Zero, zoom, SpriteEffects.None, 0f); //orbit has been merged into planet r.i.p
            }
                if (selected == 2 && editor) spriteBatch.Draw(windrec, camera2d.getRenderPos(windstart, zoom), new Rectangle(0, 0, 1, 1), new Color(0, 255, 255, 128), 0f, new Vector2(0, 0), new Vector2(windt.X, windt.Y) * zoom, SpriteEffects.None, 0f);
                if (editor) spriteBatch.Draw(start, camera2d.getRenderPos(startposition, zoom), new Rectangle(0, 0, 135, 25), Color.White, MathHelper.ToRadians(0), new Vector2(0f, 0f), zoom, SpriteEffects.None, 0f);
                if (editor) spriteBatch.Draw(endp, camera2d.getRenderPos(endposition, zoom), new Rectangle(0, 0, 135, 25), Color.White, MathHelper.ToRadians(0), new Vector2(0f, 0f), zoom, SpriteEffects.None, 0f);
                if (editor) spriteBatch.Draw(check, camera2d.getRenderPos(positioncheck, zoom), new Rectangle(0, 0, 135, 25), Color.White, MathHelper.ToRadians(0), new Vector2(0f, 0f), zoom, SpriteEffects.None, 0f);
                if (editor) spriteBatch.Draw(white, new Rectangle(0, 0, larg, 32), Color.White);
                // The toolbars are 800 pixels wide and centred by the larg / 2 - 400 offset, which
                // the marker positions below also use.
                if (editor) spriteBatch.Draw(toolbar, new Vector2(larg / 2 - 400, 0), Color.White);
                if (editor) spriteBatch.Draw(shaded, new Rectangle(0, 32, larg, 16), Color.White);
                if (editor)spriteBatch.Draw(white, new Rectangle(0, alt - 32, larg, 32), Color.White);
                if (editor)spriteBatch.Draw(toolbar2, new Vector2(larg / 2 - 400, alt - 32), Color.White);
                if (editor)spriteBatch.Draw(shade, new Rectangle(0, alt - 48, larg, 16), Color.White);
                if (editor)spriteBatch.Draw(riq, new Vector2(larg / 2 - 400 + riqposition.X, riqposition.Y), Color.White);

                if (selected == 3 && editor) { spriteBatch.DrawString(font, "Adjust rotation with - & +", new Vector2(0, 40), Color.White); spriteBatch.DrawString(font, "Animation rotation: " + Convert.ToString(rotanimtemp), new Vector2(0, 60), Color.White); spriteBatch.DrawString(font, "Adjust update frame with L & P", new Vector2(0, 80), Color.White); spriteBatch.DrawString(font, "Frame update: " + Convert.ToString(changeframetemp), new Vector2(0, 100), Color.White); }
                if (selected == 0 && editor) { spriteBatch.DrawString(font, "Select planet type with + & -", new Vector2(0, 40), Color.White); spriteBatch.DrawString(font, "Planet type: " + Convert.ToString(planettype), new Vector2(0, 60), Color.White); spriteBatch.DrawString(font, "Adjust planet vel with A & S", new Vector2(0, 80), Color.White); }
                // Tool slots are 54 pixels apart, so slot n is drawn at 3 + 54 * n; slot 5 is on
                // the bottom bar.
                if (selected == 5 && editor) { switch (cancselected) { case 0: spriteBatch.Draw(gommino, new Vector2(larg / 2 - 400 + 3, 18), Color.White); break; case 1: spriteBatch.Draw(gommino, new Vector2(larg / 2 - 400 + 57, 18), Color.White); break; case 2: spriteBatch.Draw(gommino, new Vector2(larg / 2 - 400 + 111, 18), Color.White); break; case 3: spriteBatch.Draw(gommino, new Vector2(larg / 2 - 400 + 165, 18), Color.White); break; case 4: spriteBatch.Draw(gommino, new Vector2(larg / 2 - 400 + 219, 18), Color.White); break; case 5: spriteBatch.Draw(gommino, new Vector2(larg / 2 - 400 + 111, alt - 18), Color.White); break; } }
            //fine editor <3
            textshow();
            spriteBatch.End();

            // The pause overlay is a separate batch drawn last, over everything, with opaque
            // letterbox bars.
            if (pause) {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                    spriteBatch.DrawString(font, "PAUSE", new Vector2(larg / 2, alt / 2), Color.White);
                spriteBatch.Draw(white, new Rectangle(0, alt - (alt - larg * 9 / 16) / 2, larg, (alt - larg * 9 / 16) / 2), Color.White);
                spriteBatch.Draw(shaded, new Rectangle(0, (alt - larg * 9 / 16) / 2, larg, 16), Color.White);
                spriteBatch.Draw(white, new Rectangle(0, 0, larg, (alt - larg * 9 / 16) / 2), Color.White);
                spriteBatch.Draw(shade, new Rectangle(0, alt - (alt - larg * 9 / 16) / 2 - 16, larg, 16), Color.White);
                spriteBatch.DrawString(font, "Resume", new Vector2(larg / 2 - font.MeasureString("Resume").X, alt - 50), Color.Black);
                spriteBatch.DrawString(font, "Menu", new Vector2(larg / 2 + font.MeasureString("Menu").X + 25, alt - 50), Color.Black);
                // The cursor is drawn 10 pixels left of Resume or 10 pixels left of Menu,
                // depending on pausemenu.
                if(pausemenu == 0) spriteBatch.DrawString(font, ">", new Vector2(larg / 2 - font.MeasureString("Resume").X - 10, alt - 50), Color.Black);
                if (pausemenu == 1) spriteBatch.DrawString(font, ">", new Vector2(larg / 2 + font.MeasureString("Menu").X + 15, alt - 50), Color.Black);
                spriteBatch.End();
            }
        }
    }
}
