// The tests' device and server: runs the API stand-in, starts the app as the device does, and reads and touches
// the current page the way stubs/Device does (walking the visible tree).
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Xunit;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GallaNix.Tests;

/// <summary>
/// As a collection fixture, Api is disposed once after the whole collection: the server is killed
/// and the temp folder deleted.
/// </summary>
[CollectionDefinition("app")]
public sealed class AppCollection : ICollectionFixture<Api> { }

/// <summary>The API stand-in on one loopback port for the whole run (the app reads its address once);
/// a test that changes its data leaves it dirty, and the next test gets a fresh seed.</summary>
public sealed class Api : IDisposable
{
    /// <summary>
    /// Picked once: the static constructor puts the URL in GALLANIX_API_URL before any app starts.
    /// </summary>
    static readonly int Port = FreePort();
    public static readonly string Url = $"http://127.0.0.1:{Port}/";
    public static readonly string Folder = Directory.CreateTempSubdirectory("gallanix-tests-").FullName;
    static readonly List<string> output = new();
    static Process? server;
    /// <summary>
    /// Starts true so the first Ready starts a server.
    /// </summary>
    static bool dirty = true;

    static Api() => Environment.SetEnvironmentVariable("GALLANIX_API_URL", Url);

    public static void Ready(bool changes)
    {
        // A new server when the last test changed data, or when there is no live process (never
        // started, stopped or exited).
        if (dirty || server is not { HasExited: false }) Start();
        // Recorded for the next test's Ready.
        dirty = changes;
    }

    public static void Stop()
    {
        // Kill(true) ends the whole process tree. Waiting lets it exit before a new server starts.
        server?.Kill(true);
        server?.WaitForExit();
        server = null;
        dirty = true;
    }

    /// <summary>How many lines the server has printed so far.</summary>
    public static int Mark { get { lock (output) return output.Count; } }

    /// <summary>Group 1 of the last match of <paramref name="pattern"/> in what the server printed after line <paramref name="from"/>
    /// (its mails, and the requests it answered).</summary>
    public static string Printed(string pattern, int from = 0)
    {
        // Output arrives on other threads, so this polls every 50 ms for up to 5 s. The last match
        // wins, so a later mail to the same address counts.
        for (var end = DateTime.Now.AddSeconds(5); ; Thread.Sleep(50))
        {
            string text;
            // Copied under the lock while the handlers may be adding lines.
            lock (output) text = string.Join("\n", output.Skip(from));
            var found = Regex.Matches(text, pattern);
            if (found.Count > 0) return found[^1].Groups[1].Value;
            if (DateTime.Now > end) throw new XunitException($"The server did not print /{pattern}/:\n{text}");
        }
    }

    static void Start()
    {
        // Old output is dropped, so Mark and Printed count lines of this server only.
        Stop();
        lock (output) output.Clear();
        // The server's path comes from the assembly's "ServerDll" metadata. Single throws if it is
        // missing.
        var dll = typeof(Api).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "ServerDll").Value!;
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        // At Information, the hosting diagnostics print "Request finished" lines, which the
        // push-token test reads.
        foreach (var arg in new[] { dll, "--urls", Url, "--Logging:LogLevel:Microsoft.AspNetCore.Hosting.Diagnostics=Information" })
            start.ArgumentList.Add(arg);
        server = Process.Start(start)!;
        // Attached before reading begins so no line is lost. A null line becomes "".
        server.OutputDataReceived += (_, e) => { lock (output) output.Add(e.Data ?? ""); };
        server.ErrorDataReceived += (_, e) => { lock (output) output.Add(e.Data ?? ""); };
        server.BeginOutputReadLine();
        server.BeginErrorReadLine();
        using var http = new HttpClient();
        for (var end = DateTime.Now.AddSeconds(30); ; Thread.Sleep(100))
        {
            // Any response, even an error status, means the server listens. Connection failures
            // are retried every 100 ms for 30 s while the process lives, then thrown.
            try { http.GetAsync(Url + "activate/-").Wait(); return; }
            catch (AggregateException) when (DateTime.Now < end && !server.HasExited) { }
        }
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        Stop();
        Directory.Delete(Folder, true);
    }
}

public static class Ui
{
    /// <summary>
    /// One instance for every start, so a crash recorded during one is not lost.
    /// </summary>
    static readonly UiThread ui = new();
    static string dataDir = "";
    static int phones;

    /// <summary>A new phone (empty data folder) starts the app; the server is made fresh first if a test changed it.</summary>
    public static void Launch(bool changesServer = false)
    {
        Api.Ready(changesServer);
        NewPhone();
    }

    public static void NewPhone()
    {
        // A new numbered folder per phone, so no preferences or secure storage carry over.
        dataDir = Directory.CreateDirectory(Path.Combine(Api.Folder, $"phone-{++phones}")).FullName;
        Restart();
    }

    /// <summary>The same phone starts the app again (its preferences and secure storage kept).</summary>
    public static void Restart()
    {
        // Set before the app is built so it uses this phone's folder.
        Environment.SetEnvironmentVariable("MAUI_APPDATA_DIRECTORY", dataDir);
        // Installed before the start, so the app's awaits continue on it.
        SynchronizationContext.SetSynchronizationContext(ui);
        Touch(() => DeviceHost.Start(MauiProgram.CreateMauiApp()));
    }

    public static void SignIn(string email = "uye@gallanix.test", string password = "Uye12345")
    {
        Type("E-Mail", email);
        Type("Şifre", password);
        Tap("KEŞFETMEYE BAŞLA");
    }

    public static Page Current => DeviceHost.CurrentPage!;

    /// <summary>The visible elements under <paramref name="root"/> (the page by default), in the device's order.</summary>
    public static IEnumerable<Element> Visible(Element? root = null) =>
        ((IVisualTreeElement)(root ?? Current)).GetVisualChildren().Cast<Element>()
            .Where(e => e is not VisualElement { IsVisible: false })
            .SelectMany(e => Visible(e).Prepend(e));

    /// <summary>
    /// Visible lists each element before its descendants and skips hidden ones with their subtrees,
    /// so All and One follow the device's order.
    /// </summary>
    public static IEnumerable<T> All<T>(Element? root = null) => Visible(root).OfType<T>();

    public static T One<T>(Element? root = null) => All<T>(root).Single();

    /// <summary>What the member reads under root: one line per text, spaces collapsed (image and web addresses included).</summary>
    public static string Screen(Element? root = null) => string.Join("\n", Lines(root ?? Current));

    /// <summary>
    /// The element's own text comes first. Whitespace runs collapse to one space, so wrapped text
    /// compares as one line.
    /// </summary>
    static IEnumerable<string> Lines(Element e) =>
        new[] { TextOf(e) }.Concat(Visible(e).Select(TextOf))
            .Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => Regex.Replace(t!, @"\s+", " ").Trim());

    static string? TextOf(Element e) => e switch
    {
        Label l => l.FormattedText?.ToString() ?? l.Text,
        Button b => b.Text,
        Entry en => en.Text,
        Editor ed => ed.Text,
        Picker p => p.SelectedIndex >= 0 ? p.Items[p.SelectedIndex] : null,
        DatePicker d => d.Date.ToString("dd.MM.yyyy"),
        RadioButton r => r.Content?.ToString(),
        Image { Source: FileImageSource f } => f.File,
        WebView { Source: UrlWebViewSource u } => u.Url,
        _ => null
    };

    /// <summary>The button, radio button or tappable view showing <paramref name="text"/> (a whole line) under root.</summary>
    public static View Find(string text, Element? root = null) =>
        All<View>(root).FirstOrDefault(v => v is Button b ? b.Text == text : (v is RadioButton || v.GestureRecognizers.Count > 0) && Lines(v).Contains(text))
        ?? throw new XunitException($"'{text}' is not shown on {Current.GetType().Name}:\n{Screen()}");

    public static void Tap(string text, Element? root = null)
    {
        // Buttons match by exact text. Other views must be radio buttons or carry gesture
        // recognizers and show the text as a whole line. The first in tree order wins.
        var view = Find(text, root);
        // A disabled view fails the test instead of taking the tap.
        Assert.True(view.IsEnabled, $"'{text}' is disabled");
        Touch(() =>
        {
            if (view is Button b) b.SendClicked();
            else if (view is RadioButton r) r.IsChecked = true;
            else foreach (var g in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) g.SendTapped(view);
        });
    }

    /// <summary>Taps one after another: a way through the menus.</summary>
    public static void Go(params string[] texts)
    {
        foreach (var text in texts) Tap(text);
    }

    public static void Type(string placeholder, string? text)
    {
        // Placeholders are compared trimmed, and the first match is used. First throws when no
        // field has it.
        var field = All<View>().First(v => (v as Entry)?.Placeholder?.Trim() == placeholder || (v as Editor)?.Placeholder?.Trim() == placeholder);
        if (field is Entry en) en.Text = text;
        else ((Editor)field).Text = text;
    }

    /// <summary>The list row that shows <paramref name="line"/> as one of its lines.</summary>
    public static Cell Row(string line) =>
        All<Cell>().FirstOrDefault(c => Lines(c).Contains(line)) ?? throw new XunitException($"No row shows '{line}':\n{Screen()}");

    public static void TapRow(string line)
    {
        var cell = Row(line);
        // The row's index is its place among the list's visual children.
        var list = (ListView)cell.Parent!;
        Touch(() => list.NotifyRowTapped(((IVisualTreeElement)list).GetVisualChildren().ToList().IndexOf(cell), cell));
    }

    /// <summary>The messages of the alerts (not questions) raised since the last look, one a line.</summary>
    public static string Alerts() => string.Join("\n", DeviceHost.TakeAlerts().Where(a => !a.IsQuestion).Select(a => a.Message));

    /// <summary>Answers the open question; returns its message.</summary>
    public static string Answer(bool accept)
    {
        var question = DeviceHost.PendingAlert ?? throw new XunitException("No question is open.");
        Touch(() => question.Answer(accept));
        return question.Message;
    }

    /// <summary>Answers the open file picker with a small PNG photo.</summary>
    public static void PickPhoto()
    {
        var path = Path.Combine(Api.Folder, "photo.png");
        File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg=="));
        var picker = DeviceHost.PendingFilePick ?? throw new XunitException("No file picker is open.");
        Touch(() => picker.Answer(path));
    }

    public static void Back() => Assert.True(DeviceHost.GoBack());

    /// <summary>Does a touch; fails the test if an async handler of the app crashed meanwhile.</summary>
    static void Touch(Action touch)
    {
        touch();
        // Cleared before throwing, so the next touch does not report the same crash.
        if (ui.Crash is not { } crash) return;
        ui.Crash = null;
        throw new XunitException($"The app crashed: {crash}");
    }

    /// <summary>The UI thread: the app's awaits go on inline; what an async void handler throws is kept as a crash.</summary>
    sealed class UiThread : SynchronizationContext
    {
        public Exception? Crash;

        public override void Post(SendOrPostCallback d, object? state)
        {
            // Callbacks run at once on the calling thread, so the app's continuations finish
            // before the touch returns. Only the first exception is kept.
            try { d(state); }
            catch (Exception e) { Crash ??= e; }
        }
    }
}
