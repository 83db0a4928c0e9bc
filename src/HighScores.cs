/*
 * Keeps a table of 100 high score entries in memory and mirrors it into a serializable pair of
 * parallel arrays for storage. The constructor fills both with defaults and, when no Guide UI is
 * showing, asks the player to choose a storage device. The selector callback loads the saved table
 * once a connected device comes back. AddNewScore places a qualifying score in the last slot,
 * reorders the table and saves it at once. Storage errors are caught and ignored, leaving the
 * in-memory table as it was.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using System.IO;
using System.Xml.Serialization;
#endregion

namespace LandaNor
{
    /// <summary>
    /// Logic for the high score table.
    /// </summary>
    public class HighScores
    {
        #region Fields and Properties

        // There are 100 high scores to store.
        const int HighScoreCount = 100;

        IAsyncResult result;
        object stateobj;

        /// <summary>
        /// Ordered by Array.Sort followed by Array.Reverse, which requires HighScore to be
        /// comparable and gives the opposite of its natural order. AddNewScore treats the last
        /// index as the slot to replace.
        /// </summary>
        public HighScore[] highscoretable = new HighScore[HighScoreCount];
        public HighScoreFile hsFile = new HighScoreFile();

        bool GameSaveRequested = false;

        /// <summary>
        /// Parallel arrays written and read with XmlSerializer. Index i of score and index i of
        /// name describe the same entry.
        /// </summary>
        public struct HighScoreFile
        {
            public int[] score;
            public string[] name;
        }


        StorageDevice device;
        /// <summary>
        /// Read once when the table is built. If no gamer is signed in as player one it is null,
        /// and AddNewScore then uses the name passed in.
        /// </summary>
        SignedInGamer gamer = SignedInGamer.SignedInGamers[PlayerIndex.One];


        #endregion


        #region Initialization


        /// <summary>
        /// Constructs a high score table and asks for a storage device,
        /// from which the stored table is loaded.
        /// </summary>
        public HighScores()
        {
            // Create the high score table.
            for (int i = 0; i < HighScoreCount; i++)
                highscoretable[i] = new HighScore();

            hsFile.name = new string[HighScoreCount];
            hsFile.score = new int[HighScoreCount];


            for (int i = 0; i < HighScoreCount; i++)
            {
                hsFile.name[i] = "";
                hsFile.score[i] = 0;
            }
            // The selector is requested only when no Guide UI is visible. Otherwise device stays
            // null and this constructor triggers no load.
            if (!Guide.IsVisible)
            {
                device = null;
                
                stateobj = "GetDevice for Current Player";
                StorageDevice.BeginShowSelector(GlobalVariables.GamePadPlayerIndex,
                                                    GetDeviceLoad, stateobj);
            }
        }

        /// <summary>
        /// Runs when the player closes the device selector. The table is loaded only when a device
        /// came back and is connected.
        /// </summary>
        void GetDeviceLoad(IAsyncResult result)
        {
                device = StorageDevice.EndShowSelector(result);
                if (device != null && device.IsConnected)
                {
                    LoadHighScores();
                }
            
        }

        #endregion


        #region High Score methods


        /// <summary>
        /// Tests to see if a score should exist in the high score table,
        /// and if so, puts it in place of the lowest score.
        /// Table always contains exactly 100 high scores.
        /// </summary>
        public void AddNewScore(int newScore, string newName)
        {
            // The loop only tests whether the score beats any entry. The first match overwrites
            // the last slot and sets i past the end to stop the loop. Example: with every entry at
            // 0, a score of 50 matches at i = 0 and lands in slot 99. A score that beats nothing
            // leaves the entries unchanged, though they are still sorted and saved.
            for (int i = 0; i < HighScoreCount; i++)
                if (newScore > highscoretable[i].score)
                {
                    highscoretable[HighScoreCount - 1].score = newScore;
                    if (gamer != null)
                        highscoretable[HighScoreCount - 1].name = gamer.DisplayName;
                    else
                        highscoretable[HighScoreCount - 1].name = newName;
                    i = HighScoreCount;
                }

            Array.Sort(highscoretable);
            Array.Reverse(highscoretable);

            SaveHighScores();
        }


        public void SaveHighScores()
        {
  

            for (int i = 0; i < HighScoreCount; i++)
            {
                try
                {
                    hsFile.score[i] = highscoretable[i].score;
                    hsFile.name[i] = highscoretable[i].name;
                }
                catch (Exception e)
                { }
            }

            try
            {
                // Waiting on the handle makes opening the container blocking. If no device has
                // been chosen, this call throws and the catch below skips the save.
                IAsyncResult result = device.BeginOpenContainer("HighScores", null, null);

                // Wait for the WaitHandle to become signaled.


                result.AsyncWaitHandle.WaitOne();

                //Get the selected storage device and open a container.

                using StorageContainer container = device.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();


                string filename = "highscore.sav";

                // Any existing save is deleted before a new file is created and the whole struct
                // is serialized into it.
                if (container.FileExists(filename))
                {
                    container.DeleteFile(filename);
                }

                using Stream stream = container.CreateFile(filename);
                XmlSerializer sr = new XmlSerializer(typeof(HighScoreFile));
                sr.Serialize(stream, hsFile);
                stream.Close();
                container.Dispose();
            }
            catch(Exception e)
            {}      
        }

        public void LoadHighScores()
        {


            try
            {
                IAsyncResult result = device.BeginOpenContainer("HighScores", null, null);

                result.AsyncWaitHandle.WaitOne();

                //Get the selected storage device and open a container.

                using StorageContainer container = device.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();


                string filename = "highscore.sav";

                // With no saved file, the table keeps its current entries.
                if (!container.FileExists(filename))
                {
                    container.Dispose();
                    return;
                }


                using Stream stream = container.OpenFile(filename, FileMode.Open);
                XmlSerializer sr = new XmlSerializer(typeof(HighScoreFile));
                // If deserialization throws, hsFile keeps its previous arrays, and the copy below
                // writes those back into the table.
                hsFile = (HighScoreFile)sr.Deserialize(stream);
                stream.Close();
                container.Dispose();

            }
            catch (Exception e)
            { }

            // Each entry is copied in its own try. A saved file with fewer than 100 entries fills
            // the leading slots and leaves the rest untouched.
            for (int i = 0; i < HighScoreCount; i++)
            {
                try
                {
                    highscoretable[i].score = hsFile.score[i];
                    highscoretable[i].name = hsFile.name[i];
                }
                catch (Exception e)
                { }
            }
        }

        #endregion

    }
}
