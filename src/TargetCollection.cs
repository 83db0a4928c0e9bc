using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;


namespace LandaNor
{
    public class TargetCollection
    {
        Texture2D texture;

		Random ran = new Random();

        TargetObject[] targets = new TargetObject[GlobalVariables.maxNumberOfTargets];

        bool activeTargetsExist = true;

		// TARGET STATE CONSTANTS
		// STANDING
		Texture2D[] standingTexture = new Texture2D[49];
		Color[][] cStandingTextureData = new Color[49][];

		// WALKING
		Texture2D[] walkingTexture = new Texture2D[40];
		Color[][] cWalkingTextureData = new Color[40][];

		// RUNNING
		Texture2D[] runningTexture = new Texture2D[16];
		Color[][] cRunningTextureData = new Color[16][];



		// DEAD
		Texture2D deadTexture;

        Texture2D bulletTexture;
        // Pixel data for intersection test of bullet
		Color[] cBulletTextureData;

		zParticleManager zpm;

		public TargetCollection()
        {
			// init target objects
			for (int i = 0; i < GlobalVariables.maxNumberOfTargets; i++)
            {
                targets[i] = new TargetObject();
            }

			zpm = new zParticleManager();

            // Add initial targets
            for (int i = 0; i < GlobalVariables.levels[GlobalVariables.currentLevel].NumberOfTargets; i++)
            {
                AddTarget();
            }


        }

        // AddTarget finds an inactive target 
        // and makes it active
        public void AddTarget()
        {
            for (int i = 0; i < targets.Length; i++)
            {
               // Dead slots are never reused, so killed targets reduce the number that can be
               // added to a level.
               if (!targets[i].active && !targets[i].dead)
                {
                    targets[i].active = true;

					// The 0.49 threshold gives plane 0 slightly more than half the draws.
					if (ran.NextDouble() > .49)
                    {
                        targets[i].SetVisiblePlane(0);
                    }
                    else
                    {
                        targets[i].SetVisiblePlane(1);
                    }


					if (ran.NextDouble() > 0.49)
					{
						targets[i].TargetFacingLeft = true;
					}
					else
					{
						targets[i].TargetFacingLeft = false;
					}


					if (GlobalVariables.levels[GlobalVariables.currentLevel].TargetsCanStartOffScreen)
						{
							targets[i].enteringFromOffScreen = true;
                        // A target facing left is started on the side chosen by passing false, so
                        // it walks back across the screen.
                        if (targets[i].TargetFacingLeft)
                        {
                            targets[i].SetOffScreenStartingLocation(false);
                        } else
                        {
                            targets[i].SetOffScreenStartingLocation(true);
                        }

						} else
						{
							targets[i].SetRandomStartingLocation();
						}


					// Each branch draws a fresh random number, so the tints are not equally
					// likely: WhiteSmoke 25%, LightGray 37.5%, Azure 18.75%, Ivory 18.75%.
					if (ran.NextDouble() > 0.75)
					{
						targets[i].targetColor = Color.WhiteSmoke;
					}
					else if (ran.NextDouble() > 0.5)
					{
						targets[i].targetColor = Color.LightGray;
					}
					else if (ran.NextDouble() > 0.25)
					{
						targets[i].targetColor = Color.Azure;
					}
					else
					{
						targets[i].targetColor = Color.Ivory;
					}


					// Only one slot is activated per call; if every slot is active or dead, the
					// call changes nothing.
					break;
                }
            }

        }

		public void Initialize()
        {


        }

        public void Update(GameTime gameTime, Vector2 viewLocation)
        {
			bool actives = false;

			for (int i = 0; i < GlobalVariables.maxNumberOfTargets; i++)
            {
                if (targets[i].active)
                {
					actives = true;

					targets[i].Update(gameTime, viewLocation);

					// The frame index comes from the target's animation sequence, so every value
					// in that sequence must be below 49 for standing, 40 for walking and 16 for
					// running.
					if (targets[i].targetStanding)
					{
						targets[i].texture = standingTexture[targets[i].targetAnimationSequence[targets[i].currentFrame]];
					}

					if (targets[i].targetWalking)
					{
						targets[i].texture = walkingTexture[targets[i].targetAnimationSequence[targets[i].currentFrame]];
					}

					if (targets[i].targetRunning)
					{
						targets[i].texture = runningTexture[targets[i].targetAnimationSequence[targets[i].currentFrame]];
					}


					// Check to see if the full target is off screen
					if (targets[i].rTarget.X + targets[i].rTarget.Width  < 0 ||
						targets[i].rTarget.X > GlobalVariables.backgroundVisibleWidth)
                    {
						// A target that is still walking in from its off-screen start is ignored
						// here, otherwise it would be counted as exiting before it ever appeared.
						if (!targets[i].enteringFromOffScreen)
                        {
                            // The check uses <=, so a target re-enters OffScreenExitsAllowed + 1
                            // times before it is deactivated.
                            if (targets[i].targetExitedScreen <= GlobalVariables.levels[GlobalVariables.currentLevel].OffScreenExitsAllowed)
                            {
                                targets[i].targetExitedScreen++;

                                // RepositionTarget sets enteringFromOffScreen again, so the target
                                // is not counted a second time until it has come back on screen.
                                RepositionTarget(i);

                            } else
                            {
                                // Deactivated without setting dead, so AddTarget can reuse this
                                // slot later.
                                targets[i].active = false;
                            }
                        }
                    }
                    else
                    {
                        // Once we go back into the visible screen, we're no longer entering
                        // from off
                        targets[i].enteringFromOffScreen = false;
                    }

				}

            }

            // The flag is only ever cleared, never set back to true, so once every target has been
            // inactive in an update, ActiveTargetsExist stays false even if AddTarget activates a
            // target later.
            if (actives == false) {
                activeTargetsExist = false;
            }

			zpm.Update();
        }

        private void RepositionTarget(int i)
        {

            // Marks the target as entering so the off-screen check in Update skips it while it
            // walks back in.
            targets[i].enteringFromOffScreen = true;

            if (ran.NextDouble() > .49)
            {
                targets[i].SetVisiblePlane(0);
            }
            else
            {
                targets[i].SetVisiblePlane(1);
            }

			// The direction is reversed before the starting side is chosen, so the target
			// re-enters walking the opposite way from how it left.
			if (targets[i].TargetFacingLeft)
            {
                
                targets[i].TargetFacingLeft = false;
            }
            else
            {
                targets[i].TargetFacingLeft = true;
            }

            if (targets[i].TargetFacingLeft)
            {
                targets[i].SetOffScreenStartingLocation(false);
            }
            else
            {
                targets[i].SetOffScreenStartingLocation(true);
            }


            // A random start frame keeps re-entering targets from moving in step; it stays before
            // the sequence's first -1 terminator, so it is a valid index into the sequence.
            targets[i].currentFrame = ran.Next(Math.Min(80, Array.IndexOf(targets[i].targetAnimationSequence, -1)));
        }



        public bool ActiveTargetsExist()
        {
            return activeTargetsExist;
        }


        internal void DrawTargets(SpriteBatch spriteBatch, Vector2 drawOffset, int Plane)
        {

				for (int i = 0; i < GlobalVariables.maxNumberOfTargets; i++)
				{
					// Dead targets stay drawn with the carcass texture even though they are
					// inactive.
					if (targets[i].active || (!targets[i].active && targets[i].dead))
					{
						if (targets[i].iPlane == Plane)
						{
							// Don't forget to modify the rectangle we are 
							// going to display with the zoom setting, which is
							// currently in the range 0.5 - 7.5

							Rectangle rNewValue = targets[i].rTarget;

							// Target rectangles are kept in unscaled coordinates; zoom is applied
							// first and the offset after, so the offset is in screen pixels.
							rNewValue.X = (int)(rNewValue.X * GlobalVariables.scopeZoom + drawOffset.X);
							rNewValue.Y = (int)(rNewValue.Y * GlobalVariables.scopeZoom + drawOffset.Y);
							rNewValue.Width = (int)(rNewValue.Width * GlobalVariables.scopeZoom);
							rNewValue.Height = (int)(rNewValue.Height * GlobalVariables.scopeZoom);

							// Make target face the other way if going other way
							if (targets[i].TargetFacingLeft)
							{
								spriteBatch.Draw(targets[i].texture, rNewValue, null, targets[i].targetColor, 0.0f, Vector2.Zero, SpriteEffects.None, 1.0f);
							}
							else
							{

								// Frames face left in the image files, so right-facing targets are
								// drawn flipped.
								spriteBatch.Draw(targets[i].texture, rNewValue, null, targets[i].targetColor, 0.0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 1.0f);
							}
						}
                    }

				}


			// Particles are drawn after the targets of each plane, so they are drawn once per
			// DrawTargets call.
			zpm.Draw(spriteBatch, drawOffset);


		}

		internal void LoadTexture(Texture2D textureDeer, Game game)
		{
            bulletTexture = game.Content.Load<Texture2D>(@"images\bullet");
			// The bullet's pixels are copied once so hit tests read from memory instead of the
			// texture each shot.
			cBulletTextureData = new Color[bulletTexture.Width * bulletTexture.Height];
            bulletTexture.GetData(cBulletTextureData);


			// Every target starts with the given texture until Update picks an animation frame for
			// it.
			for (int i = 0; i < GlobalVariables.maxNumberOfTargets; i++) { targets[i].texture = textureDeer; }

			// STANDING
			standingTexture[0] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing0");
			standingTexture[1] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing1");
			standingTexture[2] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing2");
			standingTexture[3] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing3");
			standingTexture[4] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing4");
			standingTexture[5] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing5");
			standingTexture[6] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing6");
			standingTexture[7] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing7");
			standingTexture[8] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing8");
			standingTexture[9] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing9");
			standingTexture[10] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing10");
			standingTexture[11] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing11");
			standingTexture[12] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing12");
			standingTexture[13] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing13");
			standingTexture[14] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing14");
			standingTexture[15] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing15");
			standingTexture[16] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing16");
			standingTexture[17] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing17");
			standingTexture[18] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing18");
			standingTexture[19] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing19");
			standingTexture[20] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing20");
			standingTexture[21] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing21");
			standingTexture[22] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing22");
			standingTexture[23] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing23");
			standingTexture[24] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing24");
			standingTexture[25] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing25");
			standingTexture[26] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing26");
			standingTexture[27] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing27");
			standingTexture[28] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing28");
			standingTexture[29] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing29");
			standingTexture[30] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing30");
			standingTexture[31] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing31");
			standingTexture[32] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing32");
			standingTexture[33] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing33");
			standingTexture[34] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing34");
			standingTexture[35] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing35");
			standingTexture[36] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing36");
			standingTexture[37] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing37");
			standingTexture[38] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing38");
			standingTexture[39] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing39");
			standingTexture[40] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing40");
			standingTexture[41] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing41");
			standingTexture[42] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing42");
			standingTexture[43] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing43");
			standingTexture[44] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing44");
			standingTexture[45] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing45");
			standingTexture[46] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing46");
			standingTexture[47] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing47");
			standingTexture[48] = game.Content.Load<Texture2D>(@"images\deer\standing\Standing48");

			// Pixel arrays are copied in the same order as the textures, so the frame index
			// selects both the drawn texture and the data used for hit testing.
			for (int i = 0; i < 49; i++)
			{
				cStandingTextureData[i] = new Color[standingTexture[i].Width * standingTexture[i].Height];
				standingTexture[i].GetData(cStandingTextureData[i]);
			}


			// WALKING
			walkingTexture[0] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk0");
			walkingTexture[1] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk1");
			walkingTexture[2] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk2");
			walkingTexture[3] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk3");
			walkingTexture[4] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk4");
			walkingTexture[5] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk5");
			walkingTexture[6] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk6");
			walkingTexture[7] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk7");
			walkingTexture[8] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk8");
			walkingTexture[9] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk9");
			walkingTexture[10] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk10");
			walkingTexture[11] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk11");
			walkingTexture[12] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk12");
			walkingTexture[13] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk13");
			walkingTexture[14] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk14");
			walkingTexture[15] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk15");
			walkingTexture[16] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk16");
			walkingTexture[17] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk17");
			walkingTexture[18] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk18");
			walkingTexture[19] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk19");
			walkingTexture[20] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk20");
			walkingTexture[21] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk21");
			walkingTexture[22] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk22");
			walkingTexture[23] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk23");
			walkingTexture[24] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk24");
			walkingTexture[25] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk25");
			walkingTexture[26] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk26");
			walkingTexture[27] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk27");
			walkingTexture[28] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk28");
			walkingTexture[29] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk29");
			walkingTexture[30] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk30");
			walkingTexture[31] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk31");
			walkingTexture[32] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk32");
			walkingTexture[33] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk33");
			walkingTexture[34] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk34");
			walkingTexture[35] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk35");
			walkingTexture[36] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk36");
			walkingTexture[37] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk37");
			walkingTexture[38] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk38");
			walkingTexture[39] = game.Content.Load<Texture2D>(@"images\deer\walking\Walk39");

			for (int i = 0; i < 40; i++)
			{
				cWalkingTextureData[i] = new Color[walkingTexture[i].Width * walkingTexture[i].Height];
				walkingTexture[i].GetData(cWalkingTextureData[i]);
			}

			// RUNNING
			runningTexture[0] = game.Content.Load<Texture2D>(@"images\deer\running\Running0");
			runningTexture[1] = game.Content.Load<Texture2D>(@"images\deer\running\Running1");
			runningTexture[2] = game.Content.Load<Texture2D>(@"images\deer\running\Running2");
			runningTexture[3] = game.Content.Load<Texture2D>(@"images\deer\running\Running3");
			runningTexture[4] = game.Content.Load<Texture2D>(@"images\deer\running\Running4");
			runningTexture[5] = game.Content.Load<Texture2D>(@"images\deer\running\Running5");
			runningTexture[6] = game.Content.Load<Texture2D>(@"images\deer\running\Running6");
			runningTexture[7] = game.Content.Load<Texture2D>(@"images\deer\running\Running7");
			runningTexture[8] = game.Content.Load<Texture2D>(@"images\deer\running\Running8");
			runningTexture[9] = game.Content.Load<Texture2D>(@"images\deer\running\Running9");
			runningTexture[10] = game.Content.Load<Texture2D>(@"images\deer\running\Running10");
			runningTexture[11] = game.Content.Load<Texture2D>(@"images\deer\running\Running11");
			runningTexture[12] = game.Content.Load<Texture2D>(@"images\deer\running\Running12");
			runningTexture[13] = game.Content.Load<Texture2D>(@"images\deer\running\Running13");
			runningTexture[14] = game.Content.Load<Texture2D>(@"images\deer\running\Running14");
			runningTexture[15] = game.Content.Load<Texture2D>(@"images\deer\running\Running15");

			// DEAD
			deadTexture = game.Content.Load<Texture2D>(@"images\deer\dead\Dead0");



			for (int i = 0; i < 16; i++)
			{
				cRunningTextureData[i] = new Color[runningTexture[i].Width * runningTexture[i].Height];
				runningTexture[i].GetData(cRunningTextureData[i]);
			}

			zpm.LoadContent(game);

		}

		#region Bitmap collision
		internal int CheckHit(Rectangle rScopePoint, Vector2 viewLocation, int viewPlane)
        {
            int retval = 0;

			for (int i = 0; i < GlobalVariables.maxNumberOfTargets; i++)
			{
				// Dead or inactive targets, and those on the other plane, can never be hit.
				if (targets[i].active && targets[i].iPlane == viewPlane)
				{
					// Don't forget to modify the rectangle we are 
					// checking for with the zoom setting, which is
					// currently in the range 0.5 - 7.5

					Rectangle rNewValue = targets[i].rTarget;

					// The same zoom-then-offset transform as DrawTargets, so the hit area matches
					// what is drawn.
					rNewValue.X = (int)(rNewValue.X * GlobalVariables.scopeZoom + viewLocation.X);
					rNewValue.Y = (int)(rNewValue.Y * GlobalVariables.scopeZoom + viewLocation.Y);
					rNewValue.Width = (int)(rNewValue.Width * GlobalVariables.scopeZoom);
					rNewValue.Height = (int)(rNewValue.Height * GlobalVariables.scopeZoom);

					if (rNewValue.Intersects(rScopePoint))
					{
						Color[] animalTextureBeingTested;

						// Default used when none of the standing, walking or running flags is set.
						// If more than one is set, the last check wins: running over walking over
						// standing.
						animalTextureBeingTested = cStandingTextureData[0];
						if (targets[i].targetStanding)
						{
							animalTextureBeingTested = cStandingTextureData[targets[i].targetAnimationSequence[targets[i].currentFrame]];
						}

						if (targets[i].targetWalking)
						{
							animalTextureBeingTested = cWalkingTextureData[targets[i].targetAnimationSequence[targets[i].currentFrame]];
						}

						if (targets[i].targetRunning)
						{
							animalTextureBeingTested = cRunningTextureData[targets[i].targetAnimationSequence[targets[i].currentFrame]];
						}



						// We have exceeded the size of the target, apply ratio of sizes
						float testWidthMultiplier = rNewValue.Width - standingTexture[0].Width;

						// A zero difference means the drawn width equals the frame width, and 1 is
						// the value the scaling step below treats as "leave the scope point
						// alone".
						if (testWidthMultiplier == 0)
							{
								testWidthMultiplier = 1;

							} else if (testWidthMultiplier < 0)
							{

								// Granted, this is probably way overkill, if you have the options panel set to
								// test for narrower hit detection. This test code might go a little overboard

								testWidthMultiplier = testWidthMultiplier * -1;
								testWidthMultiplier = testWidthMultiplier / standingTexture[0].Width;

							} else
							{
								testWidthMultiplier = testWidthMultiplier + standingTexture[0].Width;
								testWidthMultiplier = testWidthMultiplier / standingTexture[0].Width;
							}


						// Same ratio as the width, taken over the height against the first
						// standing frame.
						float testHeightMultiplier = rNewValue.Height - standingTexture[0].Height;

						if (testHeightMultiplier == 0)
						{
							testHeightMultiplier = 1;

						}
						else if (testHeightMultiplier < 0)
						{

							// Granted, this is probably way overkill, if you have the options panel set to
							// test for narrower hit detection. This test code might go a little overboard

							testHeightMultiplier = testHeightMultiplier * -1;
							testHeightMultiplier = testHeightMultiplier / standingTexture[0].Height;

						}
						else
						{
							testHeightMultiplier = testHeightMultiplier + standingTexture[0].Height;
							testHeightMultiplier = testHeightMultiplier / standingTexture[0].Height;
						}

						if (targets[i].TargetFacingLeft == false)
						{
							// For a flipped sprite the scope point is mirrored inside the target
							// rectangle, so the pixel test indexes the unflipped texture data.
							// Example: target at X 200, width 100, scope point X 210 width 4 gives
							// 200 + 100 - 214 = 86, then 86 + 200 = 286.
							rScopePoint.X = rNewValue.X + rNewValue.Width - (rScopePoint.X + rScopePoint.Width);
							rScopePoint.X = rScopePoint.X + rNewValue.X;
						}

						// From here the rectangle describes the unscaled frame, so its width
						// matches the row length of the pixel array that IntersectPixels indexes.
						rNewValue.Width = targets[i].texture.Width;
						rNewValue.Height = targets[i].texture.Height;

						if (testWidthMultiplier != 1)
							{
								// The multiplier is scaled by (ratio + 1), not by the ratio, so a
								// drawn width of 150 against a 100-pixel frame multiplies X by
								// 2.5.
								rScopePoint.X = (int)(rScopePoint.X * (testWidthMultiplier + 1));
						}

						if (testHeightMultiplier != 1)
						{
							rScopePoint.Y = (int)(rScopePoint.Y * (testHeightMultiplier + 1));
						}



						// The bullet's own pixel data is tested against the current frame's
						// pixels, so a hit needs an opaque bullet pixel over an opaque animal
						// pixel, not just overlapping rectangles.
						if (IntersectPixels(rNewValue, animalTextureBeingTested, rScopePoint, cBulletTextureData))
						{
							// Hit!!! Give user points
							retval += 100;
							// Points are added both to the returned total and to the level score,
							// so a caller that also adds the return value to the level score
							// counts the hit twice.
							GlobalVariables.levelHits++;

							if (targets[i].TargetFacingLeft)
							{
								// The particle position is in unscaled target coordinates, offset
								// toward the side the animal faces.
								zpm.AddZParticles(new Vector2(targets[i].rTarget.X + 15, targets[i].rTarget.Y + targets[i].rTarget.Height - 30));
							} else {
								zpm.AddZParticles(new Vector2(targets[i].rTarget.X + targets[i].rTarget.Width - 15, targets[i].rTarget.Y + targets[i].rTarget.Height - 30));
							}


							// Remove the animal from screen. (Once he exits the stage, he's dead, so 
							// we no longer have to test for his collision)
							targets[i].active = false;
							// Setting dead keeps the slot out of AddTarget's reuse and keeps it
							// drawn as a carcass, since DrawTargets also draws inactive dead
							// targets.
							targets[i].dead = true;
							targets[i].texture = deadTexture;
							GlobalVariables.levelScore += 100;



						}


					}


				}

			}

			return retval;
        }



        internal void ScareAllTargets()
        {
            // called if player is hid from deer and is spotted
            // which causes deer to get scared, raising head and
            // starting to prepare to run

			for (int i = 0; i < GlobalVariables.maxNumberOfTargets; i++)
			{
                // Only active targets are scared; dead carcasses and inactive slots are left
                // alone.
                if (targets[i].active)
                    targets[i].ScareTarget();
			}
        }

        #region Collision detection
        /// <summary>
        /// Determines if there is overlap of the non-transparent pixels between two
        /// sprites.
        /// </summary>
        /// <param name="rectangleA">Bounding rectangle of the first sprite</param>
        /// <param name="dataA">Pixel data of the first sprite</param>
        /// <param name="rectangleB">Bouding rectangle of the second sprite</param>
        /// <param name="dataB">Pixel data of the second sprite</param>
        /// <returns>True if non-transparent pixels overlap; false otherwise</returns>
        private bool IntersectPixels(Rectangle rectangleA, Color[] dataA,
                                      Rectangle rectangleB, Color[] dataB)
        {
            // Find the bounds of the rectangle intersection
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            // If the rectangles do not overlap, bottom <= top or right <= left and the loops run
            // zero times, giving false.
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            // Check every point within the intersection bounds
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // Get the color of both pixels at this point
                    Color colorA = dataA[(x - rectangleA.Left) +
                                         (y - rectangleA.Top) * rectangleA.Width];
                    Color colorB = dataB[(x - rectangleB.Left) +
                                         (y - rectangleB.Top) * rectangleB.Width];

                    // If both pixels are not completely transparent,
                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        // then an intersection has been found
                        return true;
                    }
                }
            }

            // No intersection found
            return false;
        }

        public bool IntersectPixels(Matrix transformA, int widthA, int heightA, Color[] dataA,
                                    Matrix transformB, int widthB, int heightB, Color[] dataB)
        {
            // Calculate a matrix which transforms from A's local space into
            // world space and then into B's local space
            Matrix transformAToB = transformA * Matrix.Invert(transformB);

            // When a point moves in A's local space, it moves in B's local space with a
            // fixed direction and distance proportional to the movement in A.
            // This algorithm steps through A one pixel at a time along A's X and Y axes
            // Calculate the analogous steps in B:
            Vector2 stepX = Vector2.TransformNormal(Vector2.UnitX, transformAToB);
            Vector2 stepY = Vector2.TransformNormal(Vector2.UnitY, transformAToB);

            // Calculate the top left corner of A in B's local space
            // This variable will be reused to keep track of the start of each row
            Vector2 yPosInB = Vector2.Transform(Vector2.Zero, transformAToB);

            // For each row of pixels in A
            for (int yA = 0; yA < heightA; yA++)
            {
                // Start at the beginning of the row
                Vector2 posInB = yPosInB;

                // For each pixel in this row
                for (int xA = 0; xA < widthA; xA++)
                {
                    // Round to the nearest pixel
                    int xB = (int)Math.Round(posInB.X);
                    int yB = (int)Math.Round(posInB.Y);

                    // If the pixel lies within the bounds of B
                    if (0 <= xB && xB < widthB &&
                        0 <= yB && yB < heightB)
                    {
                        // Get the colors of the overlapping pixels
                        Color colorA = dataA[xA + yA * widthA];
                        Color colorB = dataB[xB + yB * widthB];

                        // If both pixels are not completely transparent,
                        if (colorA.A != 0 && colorB.A != 0)
                        {
                            // then an intersection has been found
                       		return true;
                        }
                    }

                    // Move to the next pixel in the row
                    posInB += stepX;
                }

                // Move to the next row
                yPosInB += stepY;
            }

            // No intersection found
            return false;
        }
        #endregion




        #endregion
    }
}
