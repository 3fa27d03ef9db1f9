// Stand-in for the Plugin.Media package (the camera), which the registry does not serve.
// Only what the app calls: take a photo. The camera is the phone stand-in, which hands over the
// picture file to return through NextPhotoFile.
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    /// <summary>
    /// Holds the one camera.
    /// </summary>
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new HostMedia();

        /// <summary>
        /// The picture TakePhotoAsync returns, set by the host (what the camera sees) as the full
        /// path of an existing file; null means the user cancels.
        /// </summary>
        public static string NextPhotoFile { get; set; }

        private class HostMedia : IMedia
        {
            public bool IsCameraAvailable => true;

            public Task<bool> Initialize()
            {
                return Task.FromResult(true);
            }

            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
            {
                string file = NextPhotoFile;
                return Task.FromResult(file == null ? null : new MediaFile(file));
            }
        }
    }
}

namespace Plugin.Media.Abstractions
{
    /// <summary>
    /// The camera.
    /// </summary>
    public interface IMedia
    {
        bool IsCameraAvailable { get; }

        Task<bool> Initialize();

        /// <summary>
        /// Takes a photo; null when the user cancels.
        /// </summary>
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }

    /// <summary>
    /// Where and how to keep the photo. The app passes the defaults.
    /// </summary>
    public class StoreCameraMediaOptions
    {
    }

    /// <summary>
    /// A taken photo: its file, readable as a stream.
    /// </summary>
    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// A new stream over the file; the caller disposes it.
        /// </summary>
        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }
    }
}
