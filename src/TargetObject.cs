/*
 * Models one animated target that drifts along a horizontal strip and keeps its bounds in rTarget.
 * Each Update steps through targetAnimationSequence, a list of frame numbers ended by -1. When the
 * list runs out, or before the first step, the target picks standing or walking at random, and
 * ChangeAnimationType copies a matching sequence from AnimationSequences. Walking and running
 * shift the target 1 or 10 pixels on frames numbered above 4, and ScareTarget switches to running
 * until that sequence ends.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using StandardFunctions;

namespace LandaNor
{
    public class TargetObject
    {

        public bool TargetFacingLeft = true;
        public bool active;
        public bool dead;
        public int targetExitedScreen;
        public bool enteringFromOffScreen;
        Vector2 vTargetLocation;
        Vector2 vTargetSize;
        public Rectangle rTarget; 
        public Texture2D texture;
        public bool targetStanding = true;
        public bool targetWalking;
        public bool targetRunning;
        /// <summary>
        /// Frame numbers to play, one per Update; -1 fills the unused slots and marks the end.
        /// </summary>
        public int[] targetAnimationSequence = new int[300];
        /// <summary>
        /// -1 means no sequence has started, which makes the first Update choose one.
        /// </summary>
        public int currentFrame = -1;
        /// <summary>
        /// 0 for the nearer plane, 1 for the farther, smaller one.
        /// </summary>
        public int iPlane;
        public Color targetColor = Color.White;
        public TargetObject()
        {
            vTargetSize.X = 128;
            vTargetSize.Y = 110;
            vTargetLocation.X = 700;
            vTargetLocation.Y = 130;
            UpdateRectangle();

            for (int i = 0; i < 300; i++) { targetAnimationSequence[i] = -1; }
        }
        public void Initialize()
        {
        }

        /// <summary>
        /// Plane 0 uses a 128x110 box at Y 130 and plane 1 an 85x73 box at Y 120; any other value
        /// changes nothing.
        /// </summary>
        public void SetVisiblePlane(int Plane)
        {
            if (Plane == 0)
            {                
                iPlane = 0;
                vTargetSize.X = 128;
                vTargetSize.Y = 110;
                vTargetLocation.Y = 130;
                UpdateRectangle();
            }

            if (Plane == 1)
            {
                iPlane = 1;
                vTargetSize.X = 85;
                vTargetSize.Y = 73;
                vTargetLocation.Y = 120;
                UpdateRectangle();
            }
        }
        public void SetRandomStartingLocation()
        {
            // Next(1240) gives an X from 0 to 1239.
            vTargetLocation.X = GlobalVariables.random.Next(1240);
            UpdateRectangle();
            
        }
        public void SetOffScreenStartingLocation(bool enterLeft)
        {
            if (enterLeft)
            {
                // Left entry gives an X from -100 down to -299 and right entry one from 1244 to
                // 1443, both outside the 0 to 1239 range used for random starts.
                vTargetLocation.X = (GlobalVariables.random.Next(200) * -1)-100;
            }
            else
            {
                vTargetLocation.X = GlobalVariables.random.Next(200) + 1244;
            }
            UpdateRectangle();

        }
        public void Update(GameTime gameTime, Vector2 viewLocation)
        {

            // The next entry is checked before stepping, so a new sequence is chosen as soon as
            // the following slot holds -1.
            if (currentFrame == -1 || targetAnimationSequence[currentFrame + 1] == -1)
            {
                currentFrame = 0;
                // Next(0, 4) returns 0..3, so walking is picked one time in four and standing
                // three times in four. Running is never chosen here, and a finished run ends;
                // only ScareTarget sets it.
                int targetMode = GlobalVariables.random.Next(0, 4);
                targetRunning = false;
                if (targetMode == 0) { targetStanding = false; targetWalking = true; }
                else { targetWalking = false; targetStanding = true; }
                ChangeAnimationType();
            }
            else { currentFrame = currentFrame + 1; }

            // Walking moves 1 pixel and running 10 on each frame numbered above 4; frames numbered
            // 0 to 4 hold the target in place.
            if (targetWalking)
            {
                
                // If the frame isnt frame 5... dont move
                if (targetAnimationSequence[currentFrame] > 4)
                {
                
                    if (TargetFacingLeft)
                    {
                      
                        // Subtract from the x position to move left
                        vTargetLocation.X = vTargetLocation.X - 1;
                        UpdateRectangle();
                    }
                    else
                    {
                        // Add to the x position to move right
                        vTargetLocation.X = vTargetLocation.X + 1;
                        UpdateRectangle();
                    }
                }

            }

            if (targetRunning)
            {
                
                // If the frame isnt frame 5... dont move
                if (targetAnimationSequence[currentFrame] > 4)
                {

                    if (TargetFacingLeft)
                    {

                        // Subtract from the x position to move left
                        vTargetLocation.X = vTargetLocation.X - 10;
                        UpdateRectangle();
                    }
                    else
                    {
                        // Add to the x position to move right
                        vTargetLocation.X = vTargetLocation.X + 10;
                        UpdateRectangle();
                    }
                }

            }

        }
        private void ChangeAnimationType()
        {
            // Chooses one of three variant rows, 0 to 2, for standing or walking; running always
            // uses row 0.
            int targetMode = GlobalVariables.random.Next(0, 3);


            // Clear it first
            if (targetAnimationSequence[0] != -1)
            {
                for (int i = 0; i < 300; i++)
                {
                    targetAnimationSequence[i] = -1;
                }

            }

            // All 300 slots are copied; a slot the source marks -1 stays -1, so the copied
            // sequence ends where the source does.
            for (int i = 0; i <300; i++)
            {
                if (targetStanding)
                {
                    if (AnimationSequences.standingAnimation[targetMode, i] != -1)
                    {
                        targetAnimationSequence[i] = 
                            AnimationSequences.standingAnimation[targetMode, i];
                    }
                    else { targetAnimationSequence[i] = -1; }
                    
                }
                if (targetWalking)
                {
                    if (AnimationSequences.walkingAnimation[targetMode, i] != -1)
                    {
                        targetAnimationSequence[i] =
                            AnimationSequences.walkingAnimation[targetMode, i];
                    }
                    else { targetAnimationSequence[i] = -1; }
                }
                if (targetRunning)
                {
                    if (AnimationSequences.runningAnimation[0, i] != -1)
                    {
                        targetAnimationSequence[i] =
                            AnimationSequences.runningAnimation[0, i];
                    }
                    else { targetAnimationSequence[i] = -1; }
                }
               
                
            }
            // Restarts playback at the first frame of the new sequence.
            currentFrame = 0;
        }
        /// <summary>
        /// Truncates location and size to whole pixels for rTarget; every move or resize calls this
        /// so the bounds stay in step.
        /// </summary>
        private void UpdateRectangle()
        {
            rTarget.X = (int)vTargetLocation.X;
            rTarget.Y = (int)vTargetLocation.Y;
            rTarget.Width = (int)vTargetSize.X;
            rTarget.Height = (int)vTargetSize.Y;
        }

        /// <summary>
        /// Does nothing while already running, so repeated shots do not restart the run sequence.
        /// </summary>
        public void ScareTarget()
        {
            if (!targetRunning)
            {
                targetRunning = true;
                targetStanding = false;
                targetWalking = false;
                ChangeAnimationType();
            }
        }
    }
}
