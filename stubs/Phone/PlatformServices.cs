// Part of the phone stand-in that hosts the app (what Android's MainActivity and its Forms
// platform set up before LoadApplication): the platform services Xamarin.Forms asks for (UI-thread
// dispatch, timers, animation ticks, named font sizes, opening a link, web streams), the device
// info and the system resources.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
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

        public Ticker CreateTicker() => new PhoneTicker(_ui);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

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

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(uri, cancellationToken);
                if (!response.IsSuccessStatusCode)
                    return null;
                return new MemoryStream(await response.Content.ReadAsByteArrayAsync());
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore(_storeFolder);

        /// <summary>
        /// The phone would hand the link to a browser or viewer; here it is shown on the screen.
        /// </summary>
        public void OpenUriAction(Uri uri) => _show("opened: " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _ui.Post(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => _show("app quit");

        /// <summary>
        /// Nothing is measured: every native view is a small fixed box.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(100, 20));
    }

    /// <summary>
    /// Animation frames, about 60 a second, on the UI thread.
    /// </summary>
    internal sealed class PhoneTicker : Ticker
    {
        private readonly UiThread _ui;
        private Timer _timer;

        public PhoneTicker(UiThread ui)
        {
            _ui = ui;
        }

        protected override void EnableTimer()
        {
            _timer = new Timer(_ => _ui.Post(() => SendSignals(16)), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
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
    /// The app's private storage: a folder in the phone's data folder.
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

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
            Task.FromResult<Stream>(new FileStream(Full(path), mode, access));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }
}
