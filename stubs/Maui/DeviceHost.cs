// Stand-in only (no MAUI counterpart): the host side of the screenless Android device. It starts the app as the
// platform does, says which page the user sees, shows and answers alerts and file pickers, runs the UI thread's
// timers and presses the back button.
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.Controls;

public static class DeviceHost
{
    static Window? window;
    static readonly List<AlertRequest> raised = new();
    static readonly List<AlertRequest> questions = new();

    /// <summary>Creates the app's Application and its window, and shows the window's page (a Shell shows its first ShellContent's page).</summary>
    public static void Start(MauiApp app)
    {
        raised.Clear();
        questions.Clear();
        PendingFilePick = null;
        DeviceDispatcher.Main.Reset();
        var application = (Application)Activator.CreateInstance(app.ApplicationType)!;
        window = application.CreateWindow(null);
        application.Windows = [window];
        window.Show();
    }

    /// <summary>The page the user sees: the top of the navigation stack.</summary>
    public static Page? CurrentPage => window?.Navigator.Stack.LastOrDefault();

    /// <summary>A two-button alert waiting for the user's answer.</summary>
    public static AlertRequest? PendingAlert => questions.FirstOrDefault();

    /// <summary>An open file picker waiting for the user's choice.</summary>
    public static FilePickRequest? PendingFilePick { get; private set; }

    /// <summary>The alerts raised since the last call, oldest first.</summary>
    public static IReadOnlyList<AlertRequest> TakeAlerts()
    {
        var taken = raised.ToList();
        raised.Clear();
        return taken;
    }

    /// <summary>Runs the UI thread on the calling thread for <paramref name="duration"/> of real time: timers tick at their intervals.</summary>
    public static void RunTimers(TimeSpan duration) => DeviceDispatcher.Main.Run(duration);

    /// <summary>The back button: pops the navigation stack; false at the first page.</summary>
    public static bool GoBack() => window?.Navigator.Pop() != null;

    internal static Task<bool> Alert(string title, string message, string accept, string? cancel)
    {
        var alert = new AlertRequest(title, message, accept, cancel);
        raised.Add(alert);
        if (alert.IsQuestion) questions.Add(alert);
        else alert.Answer(true);
        return alert.Task;
    }

    internal static void Answered(AlertRequest alert) => questions.Remove(alert);

    internal static Task<FileResult?> PickFile()
    {
        var pick = new FilePickRequest();
        PendingFilePick = pick;
        return pick.Task;
    }

    internal static void Answered(FilePickRequest pick)
    {
        if (PendingFilePick == pick) PendingFilePick = null;
    }

    // A shown page's web views get their handler, which runs WebViewHandler.Mapper.
    internal static void OnShown(Element element)
    {
        if (element is WebView { Handler: null } webView)
        {
            webView.Handler = new WebViewHandler();
            WebViewHandler.Mapper.UpdateProperties(webView.Handler, webView);
        }
        foreach (var child in element.VisualChildren) OnShown(child);
    }
}

/// <summary>An alert a page raised. With Cancel it is a question (IsQuestion) that waits for Answer; a one-button alert has only Accept.</summary>
public sealed class AlertRequest
{
    readonly TaskCompletionSource<bool> answer = new();

    internal AlertRequest(string title, string message, string accept, string? cancel)
    {
        Title = title;
        Message = message;
        Accept = accept;
        Cancel = cancel;
    }

    public string Title { get; }
    public string Message { get; }
    public string? Accept { get; }
    public string? Cancel { get; }
    public bool IsQuestion => Cancel != null;
    internal Task<bool> Task => answer.Task;

    /// <summary>The user taps Accept (true) or Cancel (false); the page's code waiting on the alert goes on.</summary>
    public void Answer(bool accept)
    {
        DeviceHost.Answered(this);
        answer.TrySetResult(accept);
    }
}

/// <summary>An open file picker; Answer with a real file's path, or null when the user cancels.</summary>
public sealed class FilePickRequest
{
    readonly TaskCompletionSource<FileResult?> result = new();

    internal Task<FileResult?> Task => result.Task;

    public void Answer(string? path)
    {
        DeviceHost.Answered(this);
        result.TrySetResult(path == null ? null : new FileResult(Path.GetFullPath(path)));
    }
}
