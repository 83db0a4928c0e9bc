/*
 * xUnit tests for the herd's rules, run directly on a new TargetCollection and its deer without
 * any screen. Each test waits for host.Loaded, then runs its body inside host.Do.
 * HerdWithDeerOffScreen fixes level 0 and the background width, updates the herd once, and moves
 * the first deer beyond the right edge. PutOffScreen can repeat that move between updates. The
 * tests then call Update and check how a deer re-enters the screen and when it leaves for good.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace LandaNor.Tests
{
    /// <summary>The herd's rules, run on the game thread as GameplayScreen runs them.</summary>
    [Collection("Game")]
    public class TargetRuleTests
    {
        readonly GameHost host;

        public TargetRuleTests(GameHost host) { this.host = host; }

        /// <summary>A herd of level 1, with its first deer walking off the right edge.</summary>
        static (TargetCollection, TargetObject) HerdWithDeerOffScreen()
        {
            GlobalVariables.currentLevel = 0;
            // The width of 1244 lies below PutOffScreen's threshold of 1300, so a deer placed
            // there is past the visible background.
            GlobalVariables.backgroundVisibleWidth = 1244;
            var herd = new TargetCollection();
            TargetObject deer = GameHost.Field<TargetObject[]>(herd, "targets")[0];
            herd.Update(new GameTime(), Vector2.Zero);
            PutOffScreen(deer);
            return (herd, deer);
        }

        static void PutOffScreen(TargetObject deer)
        {
            // Locations are drawn again until X reaches 1300. The flag is then cleared, so only
            // the next Update can set it.
            do deer.SetOffScreenStartingLocation(false);
            while (deer.rTarget.X < 1300);
            deer.enteringFromOffScreen = false;
        }

        [Fact]
        public void AReEnteringDeerStartsInsideItsSequence()
        {
            host.Loaded();
            host.Do(() =>
            {
                var (herd, deer) = HerdWithDeerOffScreen();
                // 200 rounds, each with a new off-screen location and the same 48-frame walk.
                for (int i = 0; i < 200; i++)
                {
                    // Walking row 1 is the shortest walk: 48 frames.
                    deer.targetStanding = deer.targetRunning = false;
                    deer.targetWalking = true;
                    // All 300 sequence slots are copied, including the -1 entries past the walk's
                    // end.
                    for (int j = 0; j < 300; j++)
                        deer.targetAnimationSequence[j] = AnimationSequences.walkingAnimation[1, j];
                    deer.currentFrame = 0;
                    // Zeroing the exit count keeps the exit limit from deactivating the deer
                    // during the 200 rounds.
                    deer.targetExitedScreen = 0;
                    PutOffScreen(deer);
                    herd.Update(new GameTime(), Vector2.Zero);

                    Assert.True(deer.enteringFromOffScreen);
                    // 0 to 47 covers the 48 frames of walking row 1.
                    Assert.InRange(deer.currentFrame, 0, 47);
                }
            });
        }

        [Fact]
        public void ADeerLeavesForGoodAfterItsAllowedExits()
        {
            host.Loaded();
            host.Do(() =>
            {
                var (herd, deer) = HerdWithDeerOffScreen();
                int allowed = GlobalVariables.levels[0].OffScreenExitsAllowed;
                // Loops allowed + 1 times, and the deer stays active for every counted exit. For
                // example, with 2 exits allowed the count reads 1, 2 and 3 while the deer stays
                // active.
                for (int exit = 0; exit <= allowed; exit++)
                {
                    herd.Update(new GameTime(), Vector2.Zero);
                    Assert.True(deer.active);
                    Assert.Equal(exit + 1, deer.targetExitedScreen);
                    PutOffScreen(deer);
                }
                // The next exit after that deactivates the deer, and it does not count as a kill.
                herd.Update(new GameTime(), Vector2.Zero);
                Assert.False(deer.active);
                Assert.False(deer.dead);
            });
        }
    }
}
