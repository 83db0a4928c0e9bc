// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in and Marketplace),
// which MonoGame does not have. Nobody is ever signed in, the game is always a trial (unpaid),
// and a message box is written to standard output and answered with its first button.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        /// <summary>Unpaid. Only a test's own call sets it false; nothing in the game does.</summary>
        public static bool IsTrialMode { get; internal set; } = true;

        public static bool IsVisible { get; private set; }

        public static void ShowMarketplace(PlayerIndex player) { }

        public static IAsyncResult BeginShowMessageBox(string title, string text, string[] buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine(title);
            Console.WriteLine(text);
            var result = new CompletedResult(state, 0);
            callback?.Invoke(result);
            return result;
        }

        public static int? EndShowMessageBox(IAsyncResult result) => (int?)((CompletedResult)result).Value;

        public static string EndShowKeyboardInput(IAsyncResult result) => (string)((CompletedResult)result).Value;
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string DisplayName { get; protected set; }
    }

    public class SignedInGamer : Gamer
    {
        public bool IsSignedInToLive { get; private set; }

        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; private set; }
    }

    public class SignedInGamerCollection
    {
        /// <summary>No gamer is signed in on any pad.</summary>
        public SignedInGamer this[PlayerIndex index] => null;
    }

    /// <summary>An operation that has already finished when its Begin call returns.</summary>
    class CompletedResult : IAsyncResult
    {
        public CompletedResult(object state, object value) { AsyncState = state; Value = value; }

        public object Value { get; }
        public object AsyncState { get; }
        public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
        public bool CompletedSynchronously => true;
        public bool IsCompleted => true;
    }
}
