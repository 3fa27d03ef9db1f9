// Stand-in for the Acr.UserDialogs package, which the registry does not serve.
// Only what the app calls: a loading indicator shown until its handle is disposed, and toasts.
// Both are handed to the host (the phone stand-in) through the events below, which it shows on
// its screen.
using System;
using System.Threading;

namespace Acr.UserDialogs
{
    /// <summary>
    /// The dialogs the app shows, through the one Instance, and the hooks the host listens to.
    /// </summary>
    public sealed class UserDialogs
    {
        private static int _openLoadingCount;

        public static UserDialogs Instance { get; } = new UserDialogs();

        /// <summary>
        /// Raised with the text of each toast.
        /// </summary>
        public static event Action<string> ToastShown;

        /// <summary>
        /// Raised with the title of each loading indicator when it is shown.
        /// </summary>
        public static event Action<string> LoadingShown;

        /// <summary>
        /// Raised with the title of each loading indicator when its handle is disposed.
        /// </summary>
        public static event Action<string> LoadingHidden;

        /// <summary>
        /// How many loading handles are shown and not yet disposed.
        /// </summary>
        public static int OpenLoadingCount => Volatile.Read(ref _openLoadingCount);

        /// <summary>
        /// Shows a loading indicator until the returned handle is disposed. Handles may overlap
        /// and be disposed from any thread.
        /// </summary>
        public IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true)
        {
            Interlocked.Increment(ref _openLoadingCount);
            LoadingShown?.Invoke(title);
            return new LoadingHandle(title);
        }

        /// <summary>
        /// Shows a short message that goes away by itself.
        /// </summary>
        public void Toast(string title)
        {
            ToastShown?.Invoke(title);
        }

        /// <summary>
        /// One shown indicator; disposing it hides it once.
        /// </summary>
        private class LoadingHandle : IDisposable
        {
            private readonly string _title;
            private int _shown = 1;

            public LoadingHandle(string title)
            {
                _title = title;
            }

            public void Dispose()
            {
                if (Interlocked.Exchange(ref _shown, 0) == 0)
                    return;
                Interlocked.Decrement(ref _openLoadingCount);
                LoadingHidden?.Invoke(_title);
            }
        }
    }
}
