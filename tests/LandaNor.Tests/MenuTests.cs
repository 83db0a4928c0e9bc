/*
 * xUnit tests for startup and the main menu: loading through to the press-start screen, the trial
 * menu's entries and where "Start Game" leads, and credits that scroll and return on A. They share
 * the "Game" collection's GameHost, and they read screen state through reflection inside host.Do.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using StandardFunctions;
using Xunit;

namespace LandaNor.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        readonly GameHost host;

        public MenuTests(GameHost host) { this.host = host; }

        /// <summary>
        /// MenuEntries is a non-public instance property of MenuScreen, so it is read by reflection
        /// and cast to IList&lt;MenuEntry&gt;. Only the entry texts are returned, in menu order.
        /// </summary>
        internal static List<string> Entries(MenuScreen menu) =>
            ((IList<MenuEntry>)typeof(MenuScreen).GetProperty("MenuEntries", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(menu)).Select(e => e.Text).ToList();

        [Fact]
        public void StartComesUpThroughLoadingToPressStartWithLevelsAndAnimations()
        {
            // Loading has ended once the flag is clear and PressStartScreen has reached the top.
            // By then LoadingScreen must have been seen on top and must be gone from the screen
            // list.
            host.WaitUntil(() => !GlobalVariables.loading && host.SeenOnTop.Contains(typeof(PressStartScreen)));
            Assert.Contains(typeof(LoadingScreen), host.SeenOnTop);
            Assert.DoesNotContain(host.Do(() => host.Screens.GetScreens()), s => s is LoadingScreen);
            Assert.Equal(6, GlobalVariables.levels[0].NumberOfTargets);
            Assert.Equal("Really", GlobalVariables.levels[56].LevelTitle);
            // Walking row 1 has 48 frames, so index 48 is the first slot past its end and holds
            // -1.
            Assert.Equal(-1, AnimationSequences.walkingAnimation[1, 48]);
            Assert.True(GlobalVariables.IsTrial);
        }

        [Fact]
        public void PressStartOpensTheTrialMainMenuAndASelectionReachesItsScreen()
        {
            MainMenuScreen menu = host.ToMainMenu();
            Assert.Equal(PlayerIndex.One, GlobalVariables.GamePadPlayerIndex);
            // The trial menu has exactly these five entries in this order.
            Assert.Equal(new[] { "Start Game", "Buy Game", "High Scores", "Credits", "Quit" }, host.Do(() => Entries(menu)));

            host.Choose(menu, "Start Game");
            host.WaitUntil(() => host.Screens.GetScreens().Last() is IntroductionScreen);
            Assert.Equal(0, GlobalVariables.currentLevel);
        }

        [Fact]
        public void CreditsScrollUpAndAReturnsToTheMainMenu()
        {
            host.Choose(host.ToMainMenu(), "Credits");
            host.WaitUntil(() => host.Screens.GetScreens().Last() is CreditsScreen);
            var credits = (CreditsScreen)host.Top;
            Assert.Contains("Made with MonoGame", GameHost.Field<string>(credits, "sCredits"));
            // A smaller Y after ten frames means the credits text moved up the screen.
            float y = host.Do(() => GameHost.Field<Vector2>(credits, "creditsLocation").Y);
            host.Frames(10);
            Assert.True(host.Do(() => GameHost.Field<Vector2>(credits, "creditsLocation").Y) < y);

            host.Press(VirtualPad.A);
            host.WaitUntil(() => host.Screens.GetScreens().Last() is MainMenuScreen);
            Assert.DoesNotContain(host.Do(() => host.Screens.GetScreens()), s => s is CreditsScreen);
        }
    }
}
