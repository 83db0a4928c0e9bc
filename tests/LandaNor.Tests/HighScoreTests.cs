/*
 * Checks high scores against the one running game that the Game collection shares, plus two tests
 * on a bare HighScores table. Tests that drive the game use GameHost's menu and pad helpers. Any
 * test that sets Guide.IsTrialMode or XDG_DATA_HOME puts it back in a finally block, because both
 * are process-wide and the next test would see them.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace LandaNor.Tests
{
    [Collection("Game")]
    public class HighScoreTests
    {
        readonly GameHost host;

        public HighScoreTests(GameHost host) { this.host = host; }

        /// <summary>
        /// Read afresh on each use, so it follows XDG_DATA_HOME, which GameHost points at its temp
        /// folder and which .NET on Linux uses for LocalApplicationData; the Storage stub keeps the
        /// HighScores container there.
        /// </summary>
        static string SaveFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "SavedGames", "HighScores", "highscore.sav");

        [Fact]
        public void BuyGameInTheTrialAsksForALiveAccountAndTheEntryLeavesOncePaid()
        {
            MainMenuScreen menu = host.ToMainMenu();
            // The GamerServices stub writes each message box's title and text to standard output,
            // so the output is caught here, and the old writer is put back even if a choice fails.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                host.Choose(menu, "Buy Game");
                host.Frames(3);
                host.Choose(menu, "High Scores");
                host.Frames(3);
            }
            finally
            {
                Console.SetOut(console);
            }
            // Each of the two choices is expected to raise the message once, so exactly two lines
            // carry it, and neither choice opens the high score screen.
            Assert.Equal(2, output.ToString().Split('\n').Count(line => line.Trim() == "Please use a Live Account"));
            Assert.False(host.Shows<HighScoreScreen>());
            Assert.IsType<MainMenuScreen>(host.Top);

            try
            {
                Guide.IsTrialMode = false;
                host.Frames(3);
                // Once the game counts as paid, the Buy Game entry is expected to leave the menu
                // within a few frames.
                Assert.Equal(new[] { "Start Game", "High Scores", "Credits", "Quit" }, host.Do(() => MenuTests.Entries(menu)));
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void TheFullGamesFinalScoreIsSavedReadBackAndShown()
        {
            try
            {
                Guide.IsTrialMode = false;
                HuntTests.HuntToReview(host, () => { GlobalVariables.levelScore = 4321; GlobalVariables.levelHits = 0; });
                host.Press(VirtualPad.A);
                host.WaitUntil(() => host.Top is GameOverScreen);
                Assert.False(GlobalVariables.IsTrial);
                host.Press(VirtualPad.A);
                host.WaitUntil(() => host.Top is MainMenuScreen);
                // The score must reach the save file by the time the main menu is back on top.
                Assert.Contains("<int>4321</int>", File.ReadAllText(SaveFile));

                // As Press Start sets the table up on the next start.
                host.Do(() => GlobalVariables.SetupHighScores());
                Assert.Contains(GlobalVariables.highScoreManager.highscoretable, s => s.score == 4321);

                host.Choose(host.ToMainMenu(), "High Scores");
                host.WaitUntil(() => host.Top is HighScoreScreen);
                host.Press(VirtualPad.Back);
                host.WaitUntil(() => host.Top is MainMenuScreen);
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void TheTableStaysHighestFirstAndDropsAScoreThatBeatsNoEntry()
        {
            var table = new HighScores();
            table.AddNewScore(300, "a");
            table.AddNewScore(100, "b");
            table.AddNewScore(200, "c");
            // Added as 300, 100, 200, the scores come out 300, 200, 100, with 0 next because empty
            // slots hold score 0; "c", the 200, sits second.
            Assert.Equal(new[] { 300, 200, 100, 0 }, table.highscoretable.Take(4).Select(s => s.score));
            Assert.Equal("c", table.highscoretable[1].name);

            for (int i = 1; i <= 100; i++)
                table.AddNewScore(1000 + i, "");
            table.AddNewScore(5, "late");
            // The 100 scores 1001 to 1100 fill every slot, so 5 beats no entry and is dropped, and
            // the length stays 100.
            Assert.Equal(100, table.highscoretable.Length);
            Assert.Equal(1100, table.highscoretable[0].score);
            Assert.Equal(1001, table.highscoretable[99].score);
            Assert.DoesNotContain(table.highscoretable, s => s.name == "late");
        }

        [Fact]
        public void AMissingSaveFileLeavesTheEmptyTable()
        {
            string saved = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            string empty = Directory.CreateTempSubdirectory("landanor").FullName;
            try
            {
                // With a fresh empty folder as the data home, there is no save file to load.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", empty);
                var table = new HighScores();
                table.LoadHighScores();
                Assert.All(table.highscoretable, s => Assert.Equal((0, ""), (s.score, s.name)));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", saved);
                Directory.Delete(empty, true);
            }
        }
    }
}
