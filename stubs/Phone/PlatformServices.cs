// Part of the phone stand-in that hosts the app (what Android's MainActivity and its Forms
// platform set up before LoadApplication): the platform services Xamarin.Forms asks for (UI-thread
// dispatch, named font sizes, opening a link), the device info and the system resources.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>
    /// Device.PlatformServices for the phone: everything runs on its UI thread.
    /// </summary>
    internal sealed class PhonePlatformServices : IPlatformServices
    {
        private readonly UiThread _ui;
        private readonly Action<string> _show;
        private readonly string _storeFolder;

        /// <summary>
        /// show puts a line on the phone's screen (an opened link).
        /// </summary>
        public PhonePlatformServices(UiThread ui, Action<string> show, string storeFolder)
        {
            _ui = ui;
            _show = show;
            _storeFolder = storeFolder;
        }

        public bool IsInvokeRequired => !_ui.IsCurrent;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => _ui.Post(action);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        /// <summary>
        /// Android's default sizes in device-independent units.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                case NamedSize.Caption: return 12;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                case NamedSize.Header: return 22;
                default: return 14;
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore(_storeFolder);

        /// <summary>
        /// The phone would hand the link to a browser or viewer; here it is shown on the screen.
        /// </summary>
        public void OpenUriAction(Uri uri) => _show("opened: " + uri);

        public void QuitApplication() => _show("app quit");

        // Nothing on the app's screens animates, runs a timer, loads an image, names a system
        // colour or is measured, so Xamarin.Forms never asks for these.

        public Ticker CreateTicker() => throw new NotSupportedException();

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public Color GetNamedColor(string name) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }

    /// <summary>
    /// A phone screen of 360 x 640 units.
    /// </summary>
    internal sealed class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    /// <summary>
    /// The system styles; the phone has none of its own.
    /// </summary>
    internal sealed class PhoneSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// The app's private storage: a folder in the phone's data folder. The first image source
    /// made from a URL creates its cache folder here; nothing is downloaded, so no file in it is
    /// ever asked for.
    /// </summary>
    internal sealed class FolderStore : IIsolatedStorageFile
    {
        private readonly string _root;

        public FolderStore(string root)
        {
            _root = root;
        }

        private string Full(string path) => Path.Combine(_root, path);

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => throw new NotSupportedException();

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => throw new NotSupportedException();

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => throw new NotSupportedException();

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => throw new NotSupportedException();
    }
}
