// Stand-in for the Android device: starts the GallaNix app as Android does, shows the current page as text
// and takes the user's touches as commands, one a line from standard input (typed or piped).
using System.Globalization;
using System.Text;
using GallaNix.Device;
using Microsoft.Maui.Controls;

Console.OutputEncoding = Encoding.UTF8;
// The phone's storage: preferences and secure storage live here and outlast a run.
if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MAUI_APPDATA_DIRECTORY")))
    Environment.SetEnvironmentVariable("MAUI_APPDATA_DIRECTORY",
        Path.Combine(Directory.GetCurrentDirectory(), ".device"));
var dataDir = Environment.GetEnvironmentVariable("MAUI_APPDATA_DIRECTORY")!;
AppDomain.CurrentDomain.UnhandledException += (_, e) => Console.WriteLine($"!! the app crashed: {e.ExceptionObject}");

const string Help = "commands: show, tap N, type N TEXT, pick N INDEX, date N DATE, check N, row N, back, yes, no, file [PATH], wait SECONDS, quit";
var screen = new Screen();
Console.WriteLine($"GallaNix device (data folder {dataDir})");
DeviceHost.Start(GallaNix.MauiProgram.CreateMauiApp());
Show();

var echo = Console.IsInputRedirected;
string? line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line.Length == 0 || line.StartsWith('#')) continue;
    if (echo) Console.WriteLine($"> {line}");
    var (cmd, arg) = Cut(line);
    cmd = cmd.ToLowerInvariant();
    if (cmd == "quit") break;
    string? error;
    try { error = Act(cmd, arg); }
    catch (Exception ex) { error = null; Console.WriteLine($"!! the app failed: {ex}"); }
    if (error != null) Console.WriteLine($"? {error}");
    else Show();
}

// Does one command; returns an error text, or null when it was done.
string? Act(string cmd, string arg)
{
    var alert = DeviceHost.PendingAlert;
    var pick = DeviceHost.PendingFilePick;
    switch (cmd)
    {
        case "show": return null;
        case "wait":
            if (!double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s) || s < 0) return "wait SECONDS";
            // Timers tick only while this wait lasts, unlike on a phone, where the UI thread runs
            // them all the time; between commands nothing ticks.
            DeviceHost.RunTimers(TimeSpan.FromSeconds(s));
            return null;
        case "yes" or "no":
            if (alert == null) return "no question is open";
            alert.Answer(cmd == "yes");
            return null;
        case "file":
            if (pick == null) return "no file picker is open";
            if (arg != "" && !File.Exists(arg)) return $"no such file: {arg}";
            pick.Answer(arg == "" ? null : Path.GetFullPath(arg));
            return null;
        case "back":   // Android's back closes an open dialog first
            if (alert != null) alert.Answer(false);
            else if (pick != null) pick.Answer(null);
            else if (!DeviceHost.GoBack()) Console.WriteLine("(first page: back would close the app)");
            return null;
        case not ("tap" or "type" or "pick" or "date" or "check" or "row"): return $"unknown command '{cmd}'; {Help}";
    }
    if (alert != null) return "a question is open: answer yes or no";
    if (pick != null) return "a file picker is open: answer file PATH, or file alone to cancel";
    var (num, rest) = Cut(arg);
    if (!int.TryParse(num, out var n) || n < 1 || n > screen.Targets.Count)
        return $"{cmd} needs a number shown on the page (1..{screen.Targets.Count})";
    var t = screen.Targets[n - 1];
    if (t.Element is VisualElement { IsEnabled: false }) return $"[{n}] is disabled";
    switch (cmd, t.Element)
    {
        case ("row" or "tap", ListView lv) when t.Cell != null: lv.NotifyRowTapped(t.Index, t.Cell); break;
        case ("tap", Button b): b.SendClicked(); break;
        case ("tap", ImageButton ib): ib.SendClicked(); break;
        case ("tap", View v) when Screen.IsTappable(v):
            foreach (var g in v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList()) g.SendTapped(v);
            break;
        case ("type", InputView iv): iv.Text = rest; break;
        case ("pick", Picker p):
            if (!int.TryParse(rest, out var i) || i < 0 || i >= p.Items.Count) return $"pick {n} INDEX (0..{p.Items.Count - 1})";
            p.SelectedIndex = i;
            break;
        case ("date", DatePicker dp):
            if (!DateTime.TryParseExact(rest, new[] { "dd.MM.yyyy", "d.M.yyyy", "yyyy-MM-dd", "dd/MM/yyyy" },
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return "date N DATE (dd.MM.yyyy or yyyy-MM-dd)";
            dp.Date = d;
            break;
        case ("check", CheckBox cb): cb.IsChecked = !cb.IsChecked; break;
        case ("check", RadioButton rb): rb.IsChecked = true; break;
        default: return $"[{n}] is not something to {cmd}";
    }
    return null;
}

// Prints the alerts raised since the last print, what awaits an answer, then the current page.
void Show()
{
    foreach (var a in DeviceHost.TakeAlerts())
        Console.WriteLine($"+-- alert: {a.Title}\n| {a.Message}\n+-- [{a.Accept}]{(a.Cancel != null ? $" [{a.Cancel}]" : "")}");
    if (DeviceHost.PendingAlert is { } q) Console.WriteLine($"! question \"{q.Title}\" open: answer yes ({q.Accept}) or no ({q.Cancel})");
    if (DeviceHost.PendingFilePick != null) Console.WriteLine("! file picker open: answer file PATH (file alone cancels)");
    Console.WriteLine(screen.Draw(DeviceHost.CurrentPage));
    Console.WriteLine();
}

static (string Head, string Tail) Cut(string s)
{
    var i = s.IndexOf(' ');
    return i < 0 ? (s, "") : (s[..i], s[(i + 1)..].Trim());
}
