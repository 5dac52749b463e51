// Stand-in for Microsoft.Maui.Essentials (storage, file picker, permissions), dispatching, the WebView handler
// and app hosting, as the GallaNix app calls them on an Android device.
using System.Text.Json;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;

namespace Microsoft.Maui.Storage
{
    public static class FileSystem
    {
        /// <summary>The app's private folder: $MAUI_APPDATA_DIRECTORY when set (read at each use), else one under local application data.</summary>
        public static string AppDataDirectory
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("MAUI_APPDATA_DIRECTORY") is { Length: > 0 } set ? set
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "maui-app-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    /// <summary>String values kept in a JSON file of the app's data folder.</summary>
    sealed class KeyValueFile(string fileName)
    {
        string FilePath => Path.Combine(FileSystem.AppDataDirectory, fileName);

        Dictionary<string, string> Read() =>
            File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new() : new();

        public bool Contains(string key) => Read().ContainsKey(key);
        public string? Get(string key) => Read().GetValueOrDefault(key);

        /// <summary>Keeps <paramref name="value"/> under <paramref name="key"/>; null removes the key.</summary>
        public void Set(string key, string? value)
        {
            var values = Read();
            if (value == null) values.Remove(key);
            else values[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }

    public static class Preferences
    {
        static readonly KeyValueFile file = new("preferences.json");

        public static bool ContainsKey(string key) => file.Contains(key);
        public static string Get(string key, string defaultValue) => file.Get(key) ?? defaultValue;
        public static void Set(string key, string? value) => file.Set(key, value);
        public static void Remove(string key) => file.Set(key, null);
    }

    /// <summary>The device's keystore: a file of its own, apart from the preferences.</summary>
    public sealed class SecureStorage
    {
        readonly KeyValueFile file = new("securestorage.json");

        public static SecureStorage Default { get; } = new();

        public Task<string?> GetAsync(string key) => Task.FromResult(file.Get(key));
        public Task SetAsync(string key, string value) { file.Set(key, value); return Task.CompletedTask; }
        public void Remove(string key) => file.Set(key, null);
    }

    public class FilePickerFileType
    {
        public static FilePickerFileType Images { get; } = new();
    }

    public class PickOptions
    {
        public string? PickerTitle { get; set; }
        public FilePickerFileType? FileTypes { get; set; }
    }

    public class FileResult(string fullPath)
    {
        public string FullPath { get; } = fullPath;
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public static class FilePicker
    {
        /// <summary>Opens the device's picker; completes when the device answers (null when cancelled).</summary>
        public static Task<FileResult?> PickAsync(PickOptions? options = null) => DeviceHost.PickFile();
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    public enum PermissionStatus { Unknown, Granted }

    public static class Permissions
    {
        /// <summary>The device grants what it is asked for.</summary>
        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePlatformPermission, new() =>
            Task.FromResult(PermissionStatus.Granted);

        /// <summary>An Android permission set: the app's subclass lists what it needs in RequiredPermissions.</summary>
        public class BasePlatformPermission
        {
            public virtual (string androidPermission, bool isRuntime)[] RequiredPermissions => [];
        }
    }
}

namespace Microsoft.Maui.Dispatching
{
    public interface IDispatcher
    {
        IDispatcherTimer CreateTimer();
    }

    public interface IDispatcherTimer
    {
        TimeSpan Interval { get; set; }
        event EventHandler Tick;
        void Start();
        void Stop();
    }

    /// <summary>The device's UI thread: its timers tick only while DeviceHost.RunTimers runs it, at their real intervals.</summary>
    sealed class DeviceDispatcher : IDispatcher
    {
        public static readonly DeviceDispatcher Main = new();
        readonly List<Timer> running = new();

        public IDispatcherTimer CreateTimer() => new Timer(this);

        public void Reset() => running.Clear();

        public void Run(TimeSpan duration)
        {
            var end = DateTime.UtcNow + duration;
            while (true)
            {
                var next = running.MinBy(t => t.Due);
                var now = DateTime.UtcNow;
                if (next == null || next.Due > end)
                {
                    if (end > now) Thread.Sleep(end - now);
                    return;
                }
                if (next.Due > now) Thread.Sleep(next.Due - now);
                next.Fire();
            }
        }

        /// <summary>A repeating timer: from Start until Stop it ticks every Interval.</summary>
        sealed class Timer(DeviceDispatcher dispatcher) : IDispatcherTimer
        {
            public TimeSpan Interval { get; set; }
            public DateTime Due { get; private set; }
            public event EventHandler? Tick;

            public void Start()
            {
                Due = DateTime.UtcNow + Interval;
                if (!dispatcher.running.Contains(this)) dispatcher.running.Add(this);
            }

            public void Stop() => dispatcher.running.Remove(this);

            public void Fire()
            {
                Due = DateTime.UtcNow + Interval;
                Tick?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

namespace Microsoft.Maui
{
    /// <summary>Actions run, by key, when a handler connects its view.</summary>
    public class PropertyMapper<TVirtualView, TViewHandler>
    {
        readonly Dictionary<string, Action<TViewHandler, TVirtualView>> actions = new();

        /// <summary>Adds <paramref name="method"/> after what <paramref name="key"/> already runs.</summary>
        public void AppendToMapping(string key, Action<TViewHandler, TVirtualView> method) =>
            actions[key] = actions.TryGetValue(key, out var before) ? before + method : method;

        internal void UpdateProperties(TViewHandler handler, TVirtualView view)
        {
            foreach (var action in actions.Values.ToList()) action(handler, view);
        }
    }
}

namespace Microsoft.Maui.Handlers
{
    /// <summary>Connects a WebView to the Android web view; made when the WebView's page is shown.</summary>
    public class WebViewHandler
    {
        public static PropertyMapper<WebView, WebViewHandler> Mapper { get; } = new();

        public Android.Webkit.WebView PlatformView { get; } = new();
    }
}

namespace Android.Webkit
{
    /// <summary>Stand-in for Android's web view: only the settings the app changes.</summary>
    public class WebView
    {
        public WebSettings Settings { get; } = new();
    }

    public class WebSettings
    {
        public bool AllowFileAccess { get; set; }
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
    }
}

namespace Microsoft.Maui.Hosting
{
    public sealed class MauiAppBuilder
    {
        internal Type? ApplicationType { get; set; }

        public MauiApp Build() => new(ApplicationType ?? throw new InvalidOperationException("No application: call UseMauiApp<TApp>()."));
    }

    public sealed class MauiApp
    {
        internal MauiApp(Type applicationType) => ApplicationType = applicationType;

        internal Type ApplicationType { get; }

        public static MauiAppBuilder CreateBuilder() => new();
    }
}

namespace Microsoft.Maui.Controls.Hosting
{
    using Microsoft.Maui.Hosting;

    public static class AppHostBuilderExtensions
    {
        public static MauiAppBuilder UseMauiApp<TApp>(this MauiAppBuilder builder) where TApp : Application
        {
            builder.ApplicationType = typeof(TApp);
            return builder;
        }
    }
}

// Namespaces the app imports; nothing in them is called.
namespace Microsoft.Maui.Controls.PlatformConfiguration { sealed class ImportedNamespace { } }
namespace Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific { sealed class ImportedNamespace { } }
