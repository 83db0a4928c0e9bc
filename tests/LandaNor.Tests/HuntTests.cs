/*
 * xUnit tests that drive a running hunt through the shared GameHost with virtual pad presses,
 * trigger pulls, screen taps and reflection on private fields, then check the shared
 * GlobalVariables counters and the deer array. Each test reads a counter such as levelShots or
 * levelScore before acting and asserts on the change, so values left over from other tests do not
 * matter. The game is reached through host.Do, and screen changes are awaited with WaitUntil.
 * EndLevel sets the level's counters and calls GameplayScreen's private EndLevel in one step, so
 * the review and the screens after it can be reached without playing the level.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;

namespace LandaNor.Tests
{
    /// <summary>
    /// Joins the xUnit "Game" collection, so these tests never run in parallel with the other
    /// classes in that collection, and xUnit passes the GameHost to the constructor.
    /// </summary>
    [Collection("Game")]
    public class HuntTests
    {
        readonly GameHost host;

        public HuntTests(GameHost host) { this.host = host; }

        /// <summary>
        /// Reads the private targetSet field of the hunt and then that object's private targets
        /// field, both by name, so renaming either field breaks every caller.
        /// </summary>
        internal static TargetObject[] Deer(GameplayScreen hunt) =>
            GameHost.Field<TargetObject[]>(GameHost.Field<TargetCollection>(hunt, "targetSet"), "targets");

        /// <summary>
        /// Starts a hunt, sets the level's counters, and ends the level as GameplayScreen does
        /// when no deer is left; waits for the review.
        /// </summary>
        internal static void HuntToReview(GameHost host, Action counters) => EndLevel(host, host.StartHunt(), counters);

        /// <summary>
        /// The counters action runs first, inside the same host.Do as the invoke, so the values are
        /// set before the level ends. GetMethod returns null if the private EndLevel is renamed,
        /// and the Invoke call then throws.
        /// </summary>
        internal static void EndLevel(GameHost host, GameplayScreen hunt, Action counters)
        {
            host.Do(() =>
            {
                counters();
                typeof(GameplayScreen).GetMethod("EndLevel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(hunt, null);
            });
            // The review does not appear in the same call, so this waits for it to reach the top.
            host.WaitUntil(() => host.Top is ReviewScreen);
        }

        [Fact]
        public void IntroductionScrollsAndAStartsTheHuntWhileBackLeaves()
        {
            host.Choose(host.ToMainMenu(), "Start Game");
            host.WaitUntil(() => host.Top is IntroductionScreen);
            var intro = (IntroductionScreen)host.Top;
            Assert.Contains("Left trigger", GameHost.Field<string>(intro, "sText"));
            host.Press(VirtualPad.Back);
            host.WaitUntil(() => host.Top is MainMenuScreen);
            Assert.False(host.Shows<IntroductionScreen>());

            // Level 1 has six deer, which matches levels[0].NumberOfTargets as checked in
            // MenuTests.
            GameplayScreen hunt = host.StartHunt();
            Assert.Equal(6, host.Do(() => Deer(hunt).Count(d => d.active)));
            // currentLevel is 0 here, so the title is the level index plus one.
            // LevelPreparationStartsTheNextLevelWithItsOwnDeer shows the same rule, where index 6
            // gives "Level 7".
            Assert.Equal("Level 1", GameHost.Field<string>(GameHost.Field<LevelTitleTextOverlay>(hunt, "ltto"), "title"));
        }

        [Fact]
        public void AScopedShotOnADeerScoresAHundredLeavesItDeadAndScaresTheRest()
        {
            GameplayScreen hunt = host.StartHunt();
            TargetObject[] deer = Deer(hunt);
            host.Pull(VirtualPad.LeftTrigger);
            Assert.Equal(2f, GlobalVariables.scopeZoom);
            int shots = GlobalVariables.levelShots, score = GlobalVariables.levelScore;
            TargetObject target = host.Do(() =>
            {
                // Only a deer with rTarget.X between 50 and 1000 is picked, so the offset computed
                // below keeps the forest view within a plausible range.
                TargetObject near = deer.First(d => d.active && d.rTarget.X > 50 && d.rTarget.X < 1000);
                foreach (TargetObject d in deer.Where(d => d.active))
                    d.SetVisiblePlane(d == near ? 0 : 1);
                // The scoped view is the forest at 2x, offset: this puts the deer's left side
                // 110 px left of the cross-hair at (200, 120).
                GameHost.SetField(hunt, "playerLocation", new Vector2(90 - 2 * near.rTarget.X, -240));
                return near;
            });
            host.Pull(VirtualPad.RightTrigger);

            // A hit counts as one shot and adds 100 points. The deer becomes dead and inactive,
            // every deer still active starts running, and firing drops the zoom back to 1x.
            Assert.Equal(shots + 1, GlobalVariables.levelShots);
            Assert.Equal(score + 100, GlobalVariables.levelScore);
            Assert.True(target.dead);
            Assert.False(target.active);
            Assert.All(deer.Where(d => d.active), d => Assert.True(d.targetRunning));
            Assert.Equal(1f, GlobalVariables.scopeZoom);
        }

        [Fact]
        public void TheScopeTogglesAndEachMissScoresNothingButCountsTheShotAndScaresTheDeer()
        {
            GameplayScreen hunt = host.StartHunt();
            TargetObject[] deer = Deer(hunt);
            host.Pull(VirtualPad.LeftTrigger);
            // Each pull of the left trigger flips the zoom, so three pulls end at 2x.
            host.Pull(VirtualPad.LeftTrigger);
            Assert.Equal(1f, GlobalVariables.scopeZoom);
            host.Pull(VirtualPad.LeftTrigger);
            Assert.Equal(2f, GlobalVariables.scopeZoom);
            int shots = GlobalVariables.levelShots, score = GlobalVariables.levelScore;
            // Scope on the treetops, above every deer.
            host.Do(() => GameHost.SetField(hunt, "playerLocation", new Vector2(-400, 0)));
            host.Pull(VirtualPad.RightTrigger);

            Assert.Equal(shots + 1, GlobalVariables.levelShots);
            Assert.Equal(score, GlobalVariables.levelScore);
            // A miss leaves all six deer active and running and none of them dead.
            Assert.Equal(6, deer.Count(d => d.active && d.targetRunning));
            Assert.DoesNotContain(deer, d => d.dead);

            // The first shot dropped the scope to 1x, so this pull turns it back on before the
            // second miss.
            host.Pull(VirtualPad.LeftTrigger);
            host.Do(() => GameHost.SetField(hunt, "playerLocation", new Vector2(-400, 0)));
            host.Pull(VirtualPad.RightTrigger);
            Assert.Equal(shots + 2, GlobalVariables.levelShots);
            Assert.Equal(score, GlobalVariables.levelScore);
        }

        [Fact]
        public void TapsOnTheHudScopeButtonToggleTheScopeAndATapWhileScopedFiresButLeavesTheReviewAlone()
        {
            GameplayScreen hunt = host.StartHunt();
            // The HUD scope button is tapped at this screen point.
            var hudButton = new Vector2(370, 225);
            host.Tap(hudButton);
            Assert.Equal(2f, GlobalVariables.scopeZoom);
            int shots = GlobalVariables.levelShots;
            // Scoped, the tap on the button fires, which drops the scope, and turns it on again.
            host.Tap(hudButton);
            Assert.Equal(shots + 1, GlobalVariables.levelShots);
            Assert.Equal(2f, GlobalVariables.scopeZoom);
            // A tap away from the button while scoped fires a second shot and leaves the zoom at
            // 1x.
            host.Tap(new Vector2(100, 50));
            Assert.Equal(shots + 2, GlobalVariables.levelShots);
            Assert.Equal(1f, GlobalVariables.scopeZoom);

            EndLevel(host, hunt, () => { });
            // Ten more frames with no input must leave ReviewScreen on top, so nothing left over
            // from the earlier taps dismisses it.
            host.Frames(10);
            Assert.IsType<ReviewScreen>(host.Top);
        }

        [Fact]
        public void TheLevelEndsAbout300UpdatesAfterNoDeerIsActive()
        {
            GameplayScreen hunt = host.StartHunt();
            // Every deer is deactivated at once, as if the last one had gone.
            host.Do(() => { foreach (TargetObject d in Deer(hunt)) d.active = false; });
            // Still in gameplay after 250 frames and in review within 100 more, so the end comes
            // between 250 and 350 updates.
            host.Frames(250);
            Assert.IsType<GameplayScreen>(host.Top);
            host.WaitUntil(() => host.Top is ReviewScreen, 100);
        }

        [Fact]
        public void ReviewGoesToLevelPreparationOrToGameOverByTheHitsRequired()
        {
            // With one hit, A leads to level preparation and advances currentLevel from 0 to 1.
            HuntToReview(host, () => { GlobalVariables.levelHits = 1; });
            host.Press(VirtualPad.A);
            host.WaitUntil(() => host.Top is LevelPreparationScreen);
            Assert.Equal(1, GlobalVariables.currentLevel);

            // With zero hits, the same A press leads to game over instead.
            HuntToReview(host, () => { GlobalVariables.levelHits = 0; });
            host.Press(VirtualPad.A);
            host.WaitUntil(() => host.Top is GameOverScreen);
            Assert.True(GlobalVariables.GameOver);
        }

        [Fact]
        public void LevelPreparationStartsTheNextLevelWithItsOwnDeer()
        {
            // currentLevel is set to 5 before the level ends, so advancing makes it 6, and the
            // next hunt uses levels[6] with the title "Level 7".
            HuntToReview(host, () => { GlobalVariables.currentLevel = 5; GlobalVariables.levelHits = 1; });
            host.Press(VirtualPad.A);
            host.WaitUntil(() => host.Top is LevelPreparationScreen);
            Assert.Equal(6, GlobalVariables.currentLevel);

            host.Press(VirtualPad.A);
            host.WaitUntil(() => host.Top is GameplayScreen);
            var hunt = (GameplayScreen)host.Top;
            Assert.Equal(GlobalVariables.levels[6].NumberOfTargets, host.Do(() => Deer(hunt).Count(d => d.active)));
            Assert.Equal("Level 7", GameHost.Field<string>(GameHost.Field<LevelTitleTextOverlay>(hunt, "ltto"), "title"));
        }

        [Fact]
        public void TrialGameOverReturnsToTheMainMenuWithoutAScore()
        {
            host.ToMainMenu();
            // As the review adds it when too few deer were hit.
            host.Do(() => { GlobalVariables.totalGameScore = 777; host.Screens.AddScreen(new GameOverScreen()); });
            host.Press(VirtualPad.A);
            host.WaitUntil(() => host.Top is MainMenuScreen);
            Assert.False(host.Shows<GameOverScreen>());
            Assert.DoesNotContain(GlobalVariables.highScoreManager.highscoretable, s => s.score == 777);
        }

        [Fact]
        public void StartPausesOnANewPressOnlyAndBackLeavesThePausedHunt()
        {
            host.StartHunt();
            // Holding Start for ten frames pauses only once, and releasing it keeps the pause. A
            // fresh press is needed to resume.
            host.Hold(VirtualPad.Start, true);
            host.Frames(10);
            Assert.True(GlobalVariables.IsPaused);
            host.Hold(VirtualPad.Start, false);
            Assert.True(GlobalVariables.IsPaused);
            host.Press(VirtualPad.Start);
            Assert.False(GlobalVariables.IsPaused);

            // Paused again here, so the trigger pulls must not count a shot.
            host.Press(VirtualPad.Start);
            int shots = GlobalVariables.levelShots;
            host.Pull(VirtualPad.LeftTrigger);
            host.Pull(VirtualPad.RightTrigger);
            Assert.Equal(shots, GlobalVariables.levelShots);
            // Back from the paused hunt goes to the main menu and removes GameplayScreen.
            host.Press(VirtualPad.Back);
            host.WaitUntil(() => host.Top is MainMenuScreen);
            Assert.False(host.Shows<GameplayScreen>());
        }

        [Fact]
        public void PausedReviewAndLevelPreparationExitOnTheExitBandAndLeaveForTheMainMenuJustAboveIt()
        {
            HuntToReview(host, () => { GlobalVariables.levelHits = 1; });
            host.Press(VirtualPad.Start);
            Assert.True(GlobalVariables.IsPaused);
            // ExitsAsked counts exit requests. A tap at y 220 while paused is on the exit band and
            // adds one.
            int exits = host.ExitsAsked;
            host.Tap(new Vector2(200, 220));
            Assert.Equal(exits + 1, host.ExitsAsked);
            // Late enough not to make a double tap; the tap's 10x10 box meets the exit band too.
            host.Frames(40);
            // y 195 is just above the exit band. It leaves for the main menu without another exit
            // request.
            host.Tap(new Vector2(200, 195));
            host.WaitUntil(() => host.Top is MainMenuScreen);
            Assert.False(host.Shows<ReviewScreen>());
            Assert.Equal(exits + 1, host.ExitsAsked);

            HuntToReview(host, () => { GlobalVariables.levelHits = 1; });
            host.Press(VirtualPad.A);
            host.WaitUntil(() => host.Top is LevelPreparationScreen);
            host.Press(VirtualPad.Start);
            Assert.True(GlobalVariables.IsPaused);
            // Level preparation follows the same pause-and-tap rule as the review.
            host.Tap(new Vector2(200, 195));
            host.WaitUntil(() => host.Top is MainMenuScreen);
            Assert.False(host.Shows<LevelPreparationScreen>());
            Assert.Equal(exits + 1, host.ExitsAsked);
        }
    }
}
