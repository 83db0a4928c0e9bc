#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
#endregion

namespace LandaNor
{
    /// <summary>
    /// Main Menu screen
    /// </summary>
    class MainMenuScreen : StandardFunctions.MenuScreen
    {
        #region Field


        /// <summary>
        /// wasTrial records that the buy entry was added, so Update knows to remove it. If the
        /// entry is already gone, List.Remove simply returns false.
        /// </summary>
        bool wasTrial;
        StandardFunctions.MenuEntry buyMenuEntry;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public MainMenuScreen()
            : base("Main")
        {
            // Create our menu entries.
            StandardFunctions.MenuEntry playGameMenuEntry = new StandardFunctions.MenuEntry("Start Game");
            StandardFunctions.MenuEntry highScoreMenuEntry = new StandardFunctions.MenuEntry("High Scores");
            StandardFunctions.MenuEntry creditsMenuEntry = new StandardFunctions.MenuEntry("Credits");
            StandardFunctions.MenuEntry exitMenuEntry = new StandardFunctions.MenuEntry("Quit");

            // Hook up menu event handlers
            playGameMenuEntry.Selected += StartGameMenuEntrySelected;
            highScoreMenuEntry.Selected += HighScoreMenuEntrySelected;
            creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            // Quit goes through OnCancel, which this class overrides to exit the game.
            exitMenuEntry.Selected += OnCancel;

            // Add entries to the menu
            MenuEntries.Add(playGameMenuEntry);
            // The buy entry is added only if trial mode is set at construction. It becomes the
            // second entry: Start, Buy, High Scores, Credits, Quit.
            if (GlobalVariables.IsTrial)
            {
                buyMenuEntry = new StandardFunctions.MenuEntry("Buy Game");
                // Buy shares the High Scores handler, which branches on trial state. In trial mode
                // both entries lead to purchase, and the score table is shown only in the full
                // game.
                buyMenuEntry.Selected += HighScoreMenuEntrySelected;
                MenuEntries.Add(buyMenuEntry);
                wasTrial = true;

            }
            MenuEntries.Add(highScoreMenuEntry);
            MenuEntries.Add(creditsMenuEntry);

            MenuEntries.Add(exitMenuEntry);
        }

        #endregion

        #region Handle Input

        void StartGameMenuEntrySelected(object sender, EventArgs e)
        {
            // Resets the per-game state so that each game starts from the first level with a score
            // of zero.
            GlobalVariables.currentLevel = 0;
            GlobalVariables.totalGameScore = 0;
            GlobalVariables.GameOver = false;
            ScreenManager.AddScreen(new IntroductionScreen());
        }


        void HighScoreMenuEntrySelected(object sender, EventArgs e)
        {
            if (GlobalVariables.IsTrial)
            {
                // Both the cached flag and the Guide's live trial state must agree before the
                // marketplace is offered.
                if (Guide.IsTrialMode)
                {
                    if (CanPlayerBuyGame(GlobalVariables.GamePadPlayerIndex))
                    {
                        Guide.ShowMarketplace(GlobalVariables.GamePadPlayerIndex);
                    }
                    else
                    {

                        // The Guide shows only one dialog at a time, so the message box is skipped
                        // while another is open.
                        if (!Guide.IsVisible)
                        {
                            string[] choices = new string[1];
                            choices[0] = "OK";
                            
                            Guide.BeginShowMessageBox("Please use a Live Account", "Please use a valid XBOX Live account to make this purchase", choices,
                                0, MessageBoxIcon.Alert, CloseMessageBox, null);
                        }
                    }
                }
            }
            else
            {
                ScreenManager.AddScreen(new HighScoreScreen());
            }

        }

        /// <summary>
        /// Call back function of the message box.
        /// </summary>
        /// <param name="result">The result object.</param>
        void CloseMessageBox(IAsyncResult result)
        {
            //Make sure you get the result.
            Guide.EndShowMessageBox(result);

        }
        /// <summary>
        /// Informs the the player can purchase the game if the game is in a trial mode and the player is signed-in to Xbox Live,
        /// so they can navigate to Title Update Screen to buy the game.
        /// </summary>
        /// <param name="player">Player requesting to purchase the game.</param>
        /// <returns>True if the player is signed-in to Xbox Live and has sufficient age to buy a game else false.</returns>
        private bool CanPlayerBuyGame(PlayerIndex player)
        {
            // is the player signed in?
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            // No gamer is signed in on that index.
            if (gamer == null)
                return false;

            // is the player signed in online?
            if (!gamer.IsSignedInToLive)
                return false;

            // is the player's age appropriate for purchasing this game?
            return gamer.Privileges.AllowPurchaseContent;

        }

        /// <summary>
        /// Event handler for when the Credits menu entry is selected.
        /// </summary>
        void CreditsMenuEntrySelected(object sender, EventArgs e)
        {
            ScreenManager.AddScreen(new CreditsScreen());
        }


        /// <summary>
        /// When the user cancels the main menu, exit the game.
        /// </summary>
        protected override void OnCancel()
        {
            ScreenManager.Game.Exit();
        }


        #endregion

        #region Update and Draw



        /// <summary>
        /// Removes the buy entry once the game is no longer a trial.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // The check runs before base.Update, which refreshes IsTrial. A purchase is therefore
            // seen here on the frame after it happens.
            if (GlobalVariables.IsTrial == false && wasTrial)
            {
                MenuEntries.Remove(buyMenuEntry);

            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        #endregion

    }
}
