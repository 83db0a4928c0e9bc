/*
 * Defines a screen that sits behind the others. Its transition times make it appear at once and
 * take half a second to transition off, and its LoadContent loads nothing.
 */
#region Using Statements
using System;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using StandardFunctions;
#endregion

namespace LandaNor
{
    /// <summary>
    /// The background screen appears behind the other screens.
    /// </summary>
    internal class BackgroundScreen : GameScreen
    {
        private Texture2D title,background;
        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }
        public override void LoadContent()
        {
        }
    }
}
