/*
 * Keeps game-wide state in static fields that any class can read or change directly: score and
 * per-level tallies, flags for pause, trial, loading and game over, zoom, a shared random
 * generator and a table of level settings. SetupLevels must run before levels is read, because its
 * entries are null until then. SetupHighScores must run before highScoreManager is used.
 * AudioEffect is a small holder for one XNA SoundEffect.
 */
using System;
using Microsoft.Xna.Framework;

namespace LandaNor
{
    /// <summary>
    /// Holds a sound effect
    /// </summary>
    class AudioEffect
    {
        /// <summary>
        /// Null until something assigns it; the class has no other members around this SoundEffect.
        /// </summary>
        public Microsoft.Xna.Framework.Audio.SoundEffect sound;
    }

    
    /// <summary>
    /// Every member is static, so there is a single copy shared by the whole program and no
    /// instance is ever created.
    /// </summary>
    static class GlobalVariables
    {
        /// <summary>
        /// Several global variables
        /// </summary>
        public static int backgroundVisibleWidth;

        /// <summary>
        /// Fixed at 50; the largest NumberOfTargets assigned in SetupLevels is 40, below this
        /// value, so keep that in mind when adding a level with more targets.
        /// </summary>
        public static int maxNumberOfTargets = 50;

        /// <summary>
        /// Scale factor applied to positions before drawing; zParticleManager.Draw multiplies
        /// particle coordinates by it, so 1 leaves them unchanged and 2 doubles their distance from
        /// the draw offset.
        /// </summary>
        public static float scopeZoom = 1;

        /// <summary>
        /// One generator shared by all callers, created when the class is first touched.
        /// </summary>
        public static Random random = new Random();

        /// <summary>
        /// Starts at 0; nothing in this class resets it between levels or games.
        /// </summary>
        public static int totalGameScore = 0;

        /// <summary>
        /// Stored separately from PlayerIndexInt, and nothing in this class keeps the two in step,
        /// so code that sets one has to set the other for them to agree.
        /// </summary>
        public static PlayerIndex GamePadPlayerIndex;

        public static int PlayerIndexInt;

        /// <summary>
        /// GameOver, IsPaused and menuEntryMusicLoaded start false while loading and IsTrial start
        /// true; each is a plain public field that any code may flip.
        /// </summary>
        public static bool GameOver = false;

        public static bool loading = true;

        public static bool menuEntryMusicLoaded = false;

        /// <summary>
        /// Starts at 0; SetupLevels configures levels 0 through 56.
        /// </summary>
        public static int currentLevel = 0;

        public static Vector2 vScreenDimensions = new Vector2(400, 240);

        /// <summary>
        /// Holds 100 slots, all null until SetupLevels fills them; only indices 0 to 56 get
        /// explicit values, and 57 to 99 keep whatever a new LevelParameters holds by default.
        /// </summary>
        public static LevelParameters[] levels = new LevelParameters[100];

        /// <summary>
        /// No initialiser, so these start at 0 as static ints; nothing in this class resets them.
        /// </summary>
        public static int levelScore;
        public static int levelHits;
        public static int levelShots;

        public static bool IsTrial = true;

        public static bool IsPaused = false;

        /// <summary>
        /// Creates a new LevelParameters for each of the 100 slots, then overwrites the settings of
        /// levels 0 to 56; calling it again replaces every object and discards any changes made to
        /// the old ones.
        /// </summary>
        public static void SetupLevels()
        {
            // Filling the whole array first means the assignments below never hit a null entry.
            for (int i = 0; i < levels.Length; i++)
            {
                levels[i] = new LevelParameters();
            }

            // Levels 0 to 4 lower OffScreenExitsAllowed from 7 to 1 while keeping one hit on six
            // targets; later runs of regular levels, such as 6 to 9, repeat this pattern of
            // shrinking exits with fixed hits and targets.
            levels[0].LevelTitle = "Welcome to the Playground";
            levels[0].OffScreenExitsAllowed = 7;
            levels[0].TargetHitsRequired = 1;
            levels[0].NumberOfTargets = 6;

            levels[1].LevelTitle = "Here comes the Herd";
            levels[1].OffScreenExitsAllowed = 4;
            levels[1].TargetHitsRequired = 1;
            levels[1].NumberOfTargets = 6;
    
            levels[2].LevelTitle = "Exit stage left";
            levels[2].OffScreenExitsAllowed = 3;
            levels[2].TargetHitsRequired = 1;
            levels[2].NumberOfTargets = 6;

            levels[3].LevelTitle = "Sleeping Beauties";
            levels[3].OffScreenExitsAllowed = 2;
            levels[3].TargetHitsRequired = 1;
            levels[3].NumberOfTargets = 6;

            levels[4].LevelTitle = "What tint is that";
            levels[4].OffScreenExitsAllowed = 1;
            levels[4].TargetHitsRequired = 1;
            levels[4].NumberOfTargets = 6;

            // Every fifth level from here to 30 has 40 targets needing one hit, and its exit
            // allowance falls 5, 4, 3, 2, 1, 1 across levels 5, 10, 15, 20, 25 and 30.
            levels[5].LevelTitle = "Bouns Round 1";
            levels[5].OffScreenExitsAllowed = 5;
            levels[5].TargetHitsRequired = 1;
            levels[5].NumberOfTargets = 40;

            levels[6].LevelTitle = "Back once again";
            levels[6].OffScreenExitsAllowed = 5;
            // TargetHitsRequired rises to 2 from level 6, 3 from 11 and 4 from 16, while
            // NumberOfTargets shrinks from 5 to 4.
            levels[6].TargetHitsRequired = 2;
            levels[6].NumberOfTargets = 5;

            levels[7].LevelTitle = "Marlo's Time";
            levels[7].OffScreenExitsAllowed = 4;
            levels[7].TargetHitsRequired = 2;
            levels[7].NumberOfTargets = 5;

            levels[8].LevelTitle = "Quillby who";
            levels[8].OffScreenExitsAllowed = 3;
            levels[8].TargetHitsRequired = 2;
            levels[8].NumberOfTargets = 5;

            levels[9].LevelTitle = "Turn it up";
            levels[9].OffScreenExitsAllowed = 2;
            levels[9].TargetHitsRequired = 2;
            levels[9].NumberOfTargets = 5;

            levels[10].LevelTitle = "Bonus Round 2";
            levels[10].OffScreenExitsAllowed = 4;
            levels[10].TargetHitsRequired = 1;
            levels[10].NumberOfTargets = 40;

            levels[11].LevelTitle = "For the one";
            levels[11].OffScreenExitsAllowed = 5;
            levels[11].TargetHitsRequired = 3;
            levels[11].NumberOfTargets = 4;

            levels[12].LevelTitle = "The Forest";
            levels[12].OffScreenExitsAllowed = 4;
            levels[12].TargetHitsRequired = 3;
            levels[12].NumberOfTargets = 4;

            levels[13].LevelTitle = "Rustling";
            levels[13].OffScreenExitsAllowed = 3;
            levels[13].TargetHitsRequired = 3;
            levels[13].NumberOfTargets = 4;

            levels[14].LevelTitle = "Leaves fall";
            levels[14].OffScreenExitsAllowed = 2;
            levels[14].TargetHitsRequired = 3;
            levels[14].NumberOfTargets = 4;

            levels[15].LevelTitle = "Bonus Round 3";
            levels[15].OffScreenExitsAllowed = 3;
            levels[15].TargetHitsRequired = 1;
            levels[15].NumberOfTargets = 40;

            // From here each non-bonus level sets TargetHitsRequired equal to NumberOfTargets,
            // such as 4 and 4 here. The exceptions are levels 51 and 52, which ask for 25 and 27
            // of 30, and level 56.
            levels[16].LevelTitle = "Sticky situation";
            levels[16].OffScreenExitsAllowed = 5;
            levels[16].TargetHitsRequired = 4;
            levels[16].NumberOfTargets = 4;

            levels[17].LevelTitle = "Venison";
            levels[17].OffScreenExitsAllowed = 4;
            levels[17].TargetHitsRequired = 4;
            levels[17].NumberOfTargets = 4;

            levels[18].LevelTitle = "Coming for us";
            levels[18].OffScreenExitsAllowed = 3;
            levels[18].TargetHitsRequired = 4;
            levels[18].NumberOfTargets = 4;

            levels[19].LevelTitle = "Thin out their numbers";
            levels[19].OffScreenExitsAllowed = 2;
            levels[19].TargetHitsRequired = 4;
            levels[19].NumberOfTargets = 4;

            levels[20].LevelTitle = "Bonus Round 4";
            levels[20].OffScreenExitsAllowed = 2;
            levels[20].TargetHitsRequired = 1;
            levels[20].NumberOfTargets = 40;

            levels[21].LevelTitle = "Natural selection";
            levels[21].OffScreenExitsAllowed = 5;
            levels[21].TargetHitsRequired = 3;
            levels[21].NumberOfTargets = 3;

            levels[22].LevelTitle = "Antlers near walls";
            levels[22].OffScreenExitsAllowed = 4;
            levels[22].TargetHitsRequired = 3;
            levels[22].NumberOfTargets = 3;

            levels[23].LevelTitle = "Rustling bushes";
            levels[23].OffScreenExitsAllowed = 3;
            levels[23].TargetHitsRequired = 3;
            levels[23].NumberOfTargets = 3;

            levels[24].LevelTitle = "Beginning of the end";
            levels[24].OffScreenExitsAllowed = 2;
            levels[24].TargetHitsRequired = 3;
            levels[24].NumberOfTargets = 3;

            levels[25].LevelTitle = "Bonus Round 5";
            levels[25].OffScreenExitsAllowed = 1;
            levels[25].TargetHitsRequired = 1;
            levels[25].NumberOfTargets = 40;

            levels[26].LevelTitle = "Doe and Buck";
            levels[26].OffScreenExitsAllowed = 4;
            levels[26].TargetHitsRequired = 2;
            levels[26].NumberOfTargets = 2;

            levels[27].LevelTitle = "Hiding in the tree";
            levels[27].OffScreenExitsAllowed = 3;
            levels[27].TargetHitsRequired = 2;
            levels[27].NumberOfTargets = 2;

            levels[28].LevelTitle = "Grass is greener";
            levels[28].OffScreenExitsAllowed = 2;
            levels[28].TargetHitsRequired = 2;
            levels[28].NumberOfTargets = 2;

            levels[29].LevelTitle = "Brown Trousers";
            levels[29].OffScreenExitsAllowed = 1;
            levels[29].TargetHitsRequired = 2;
            levels[29].NumberOfTargets = 2;

            levels[30].LevelTitle = "Bonus Round 6";
            levels[30].OffScreenExitsAllowed = 1;
            levels[30].TargetHitsRequired = 1;
            levels[30].NumberOfTargets = 40;

            // From level 31 the target count grows from 6 to 20 by level 49, while exits allowed
            // stay between 3 and 5.
            levels[31].LevelTitle = "Alert level";
            levels[31].OffScreenExitsAllowed = 4;
            levels[31].TargetHitsRequired = 6;
            levels[31].NumberOfTargets = 6;

            levels[32].LevelTitle = "Alpha Male";
            levels[32].OffScreenExitsAllowed = 3;
            levels[32].TargetHitsRequired = 6;
            levels[32].NumberOfTargets = 6;

            levels[33].LevelTitle = "AB Male";
            levels[33].OffScreenExitsAllowed = 4;
            levels[33].TargetHitsRequired = 7;
            levels[33].NumberOfTargets = 7;

            levels[34].LevelTitle = "DE Male";
            levels[34].OffScreenExitsAllowed = 4;
            levels[34].TargetHitsRequired = 8;
            levels[34].NumberOfTargets = 8;

            // Levels 35, 40, 45 and 50 keep 40 targets but require 10, 15, 20 and 25 hits, instead
            // of the single hit of the earlier 40-target rounds.
            levels[35].LevelTitle = "Hard Bonus - 1";
            levels[35].OffScreenExitsAllowed = 4;
            levels[35].TargetHitsRequired = 10;
            levels[35].NumberOfTargets = 40;

            levels[36].LevelTitle = "I see the trees";
            levels[36].OffScreenExitsAllowed = 4;
            levels[36].TargetHitsRequired = 9;
            levels[36].NumberOfTargets = 9;

            levels[37].LevelTitle = "Take a Break";
            levels[37].OffScreenExitsAllowed = 4;
            levels[37].TargetHitsRequired = 10;
            levels[37].NumberOfTargets = 10;

            levels[38].LevelTitle = "Oh no";
            levels[38].OffScreenExitsAllowed = 4;
            levels[38].TargetHitsRequired = 11;
            levels[38].NumberOfTargets = 11;

            levels[39].LevelTitle = "Pew Pew";
            levels[39].OffScreenExitsAllowed = 4;
            levels[39].TargetHitsRequired = 12;
            levels[39].NumberOfTargets = 12;

            levels[40].LevelTitle = "Hard Bonus - 2";
            levels[40].OffScreenExitsAllowed = 5;
            levels[40].TargetHitsRequired = 15;
            levels[40].NumberOfTargets = 40;

            levels[41].LevelTitle = "No Name";
            levels[41].OffScreenExitsAllowed = 4;
            levels[41].TargetHitsRequired = 13;
            levels[41].NumberOfTargets = 13;



            levels[42].LevelTitle = "Wow";
            levels[42].OffScreenExitsAllowed = 4;
            levels[42].TargetHitsRequired = 14;
            levels[42].NumberOfTargets = 14;

            levels[43].LevelTitle = "Better than me";
            levels[43].OffScreenExitsAllowed = 5;
            levels[43].TargetHitsRequired = 15;
            levels[43].NumberOfTargets = 15;

            levels[44].LevelTitle = "Not Today";
            levels[44].OffScreenExitsAllowed = 5;
            levels[44].TargetHitsRequired = 16;
            levels[44].NumberOfTargets = 16;

            levels[45].LevelTitle = "Hard Bonus - 3";
            levels[45].OffScreenExitsAllowed = 5;
            levels[45].TargetHitsRequired = 20;
            levels[45].NumberOfTargets = 40;

            levels[46].LevelTitle = "Big Bang";
            levels[46].OffScreenExitsAllowed = 5;
            levels[46].TargetHitsRequired = 17;
            levels[46].NumberOfTargets = 17;

            levels[47].LevelTitle = "No Way";
            levels[47].OffScreenExitsAllowed = 5;
            levels[47].TargetHitsRequired = 18;
            levels[47].NumberOfTargets = 18;

            levels[48].LevelTitle = "Got here";
            levels[48].OffScreenExitsAllowed = 5;
            levels[48].TargetHitsRequired = 19;
            levels[48].NumberOfTargets = 19;

            levels[49].LevelTitle = "Write Me";
            levels[49].OffScreenExitsAllowed = 5;
            levels[49].TargetHitsRequired = 20;
            levels[49].NumberOfTargets = 20;

            levels[50].LevelTitle = "Hard Bonus - 4";
            levels[50].OffScreenExitsAllowed = 5;
            levels[50].TargetHitsRequired = 25;
            levels[50].NumberOfTargets = 40;

            levels[51].LevelTitle = "Go on";
            levels[51].OffScreenExitsAllowed = 5;
            levels[51].TargetHitsRequired = 25;
            levels[51].NumberOfTargets = 30;

            levels[52].LevelTitle = "Please";
            levels[52].OffScreenExitsAllowed = 5;
            levels[52].TargetHitsRequired = 27;
            levels[52].NumberOfTargets = 30;

            // After the two 30-target levels, 53 and 54 drop back to 6 targets with only 2 and
            // then 1 exit allowed.
            levels[53].LevelTitle = "Made it this Far";
            levels[53].OffScreenExitsAllowed = 2;
            levels[53].TargetHitsRequired = 6;
            levels[53].NumberOfTargets = 6;

            levels[54].LevelTitle = "Now it's not fair";
            levels[54].OffScreenExitsAllowed = 1;
            levels[54].TargetHitsRequired = 6;
            levels[54].NumberOfTargets = 6;

            // Asks for 40 hits on 40 targets with a single exit allowed.
            levels[55].LevelTitle = "The End";
            levels[55].OffScreenExitsAllowed = 1;
            levels[55].TargetHitsRequired = 40;
            levels[55].NumberOfTargets = 40;

            // Requires 80 hits from 20 targets. A target that is hit is dead and never tested
            // again, so it counts for one hit only.
            levels[56].LevelTitle = "Really";
            levels[56].OffScreenExitsAllowed = 1;
            levels[56].TargetHitsRequired = 80;
            levels[56].NumberOfTargets = 20;
        }

        /// <summary>
        /// Null until SetupHighScores runs.
        /// </summary>
        public static HighScores highScoreManager;
        /// <summary>
        /// Builds a new HighScores and loads saved scores into it straight away; calling it again
        /// replaces the manager and loads once more.
        /// </summary>
        public static void SetupHighScores()
        {
            highScoreManager = new HighScores();
            highScoreManager.LoadHighScores();
        }

    }
}
