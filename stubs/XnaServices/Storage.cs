// Replacement for XNA's Microsoft.Xna.Framework.Storage, which MonoGame does not have. A
// container is a real folder under the user's local data folder (SavedGames/<container name>),
// so what a game saves is still there on its next start.
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        /// <summary>
        /// Fixed true here; in XNA it says whether the device is still connected.
        /// </summary>
        public bool IsConnected => true;

        /// <summary>
        /// Completes and calls back before returning, with no device selector shown, unlike XNA.
        /// </summary>
        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            var result = new CompletedResult(state, new StorageDevice());
            callback?.Invoke(result);
            return result;
        }

        public static StorageDevice EndShowSelector(IAsyncResult result) => (StorageDevice)((CompletedResult)result).Value;

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.Create), "SavedGames", displayName);
            Directory.CreateDirectory(folder);
            var result = new CompletedResult(state, new StorageContainer(folder));
            callback?.Invoke(result);
            return result;
        }

        public StorageContainer EndOpenContainer(IAsyncResult result) => (StorageContainer)((CompletedResult)result).Value;
    }

    public class StorageContainer : IDisposable
    {
        readonly string folder;

        internal StorageContainer(string folder) { this.folder = folder; }

        public bool FileExists(string file) => File.Exists(Path.Combine(folder, file));

        public void DeleteFile(string file) => File.Delete(Path.Combine(folder, file));

        public Stream CreateFile(string file) => File.Create(Path.Combine(folder, file));

        public Stream OpenFile(string file, FileMode mode) => File.Open(Path.Combine(folder, file), mode);

        public void Dispose() { }
    }
}
