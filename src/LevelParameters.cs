/*
 * Holds one level's settings as public fields: its title, the allowed off-screen exits, the
 * required target hits, the target count, and whether targets may start off screen.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using StandardFunctions;

namespace LandaNor
{
    class LevelParameters
    {
        public string LevelTitle;
        public int OffScreenExitsAllowed;
        public int TargetHitsRequired;
        public int NumberOfTargets;
        public bool TargetsCanStartOffScreen;
        

        public LevelParameters()
        {
        }

    }
}
