// Stand-in for the Android device's screen: draws the current page as text and numbers what can be touched.
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ZXing.Net.Maui.Controls;

namespace GallaNix.Device;

/// <summary>A numbered thing on the screen: a control, or a list (Element) and its row Index, shown by Cell.</summary>
record Target(Element Element, int Index = -1, Cell? Cell = null);

class Screen
{
    readonly List<string> lines = new();
    public List<Target> Targets { get; } = new();

    public string Draw(Page? page)
    {
        lines.Clear();
        Targets.Clear();
        if (page == null) return "(no page)";
        lines.Add($"== {(string.IsNullOrWhiteSpace(page.Title) ? page.GetType().Name : page.Title)} ==");
        foreach (var c in ((IVisualTreeElement)page).GetVisualChildren()) Walk(c, "", null);
        return string.Join(Environment.NewLine, lines.Select(l => l.TrimEnd()));
    }

    public static bool IsTappable(Element e) => e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

    int Number(Target t) { Targets.Add(t); return Targets.Count; }

    // Prints e and what is under it; texts, when given, collects plain texts for the line of an enclosing row or tappable view.
    void Walk(IVisualTreeElement e, string ind, List<string>? texts)
    {
        if (e is VisualElement { IsVisible: false }) return;
        string N(Element el) => $"{ind}[{Number(new(el))}]";
        switch (e)
        {
            // Unlike a real screen, a tappable view becomes one numbered line, with the texts of
            // the Labels inside it joined onto that line, and a first image's name used when there
            // are no texts.
            case View v when IsTappable(v):
                int at = lines.Count; var head = N(v); lines.Add("");
                var inner = new List<string>();
                if (v is Label tl) Add(inner, TextOf(tl), ind);
                else foreach (var c in e.GetVisualChildren()) Walk(c, ind + "  ", inner);
                if (inner.Count == 0 && FirstImage(e) is { } img) inner.Add($"({ImageName(img.Source)})");
                lines[at] = $"{head} ▶ {string.Join("  ", inner)}{(v.IsEnabled ? "" : " (disabled)")}";
                return;
            case Label l: Add(texts, TextOf(l), ind); return;
            case Button b: lines.Add($"{N(b)} <{b.Text}>{(b.IsEnabled ? "" : " (disabled)")}"); return;
            case ImageButton ib: lines.Add($"{N(ib)} <{ImageName(ib.Source)}>{(ib.IsEnabled ? "" : " (disabled)")}"); return;
            case InputView iv: lines.Add($"{N(iv)} {(iv is Editor ? "editor" : "entry")}: {Field(iv.Text, iv.Placeholder, iv is Entry { IsPassword: true })}"); return;
            case Picker p:
                var chosen = p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "(none)";
                lines.Add($"{N(p)} picker {p.Title}: {chosen}   choices: {string.Join(", ", p.Items.Select((s, i) => $"{i} {s}"))}");
                return;
            // Drawn as dd.MM.yyyy whatever the picker's Format, which a phone would use instead.
            case DatePicker dp: lines.Add($"{N(dp)} date: {dp.Date:dd.MM.yyyy}"); return;
            case CheckBox cb: lines.Add($"{N(cb)} [{(cb.IsChecked ? "x" : " ")}] check box"); return;
            case RadioButton rb: lines.Add($"{N(rb)} ({(rb.IsChecked ? "•" : " ")}) {rb.Content}"); return;
            case WebView w: lines.Add($"{ind}web page: {(w.Source as UrlWebViewSource)?.Url ?? "(none)"}"); return;
            case BarcodeGeneratorView q: DrawQr(q, ind); return;
            case ListView lv: DrawList(lv, ind); return;
        }
        foreach (var c in e.GetVisualChildren()) Walk(c, ind, texts);
    }

    void Add(List<string>? texts, string? s, string ind)
    {
        if (string.IsNullOrEmpty(s)) return;
        if (texts != null) texts.Add(s); else lines.Add(ind + s);
    }

    void DrawList(ListView lv, string ind)
    {
        var cells = ((IVisualTreeElement)lv).GetVisualChildren();
        if (cells.Count == 0) { lines.Add(ind + "(empty list)"); return; }
        for (int i = 0; i < cells.Count; i++)
        {
            int at = lines.Count, n = Number(new(lv, i, (Cell)cells[i]));
            lines.Add("");
            var texts = new List<string>();
            foreach (var c in cells[i].GetVisualChildren()) Walk(c, ind + "    ", texts);
            lines[at] = $"{ind}[{n}] row {i + 1}: {string.Join("  ", texts)}";
        }
    }

    void DrawQr(BarcodeGeneratorView q, string ind)
    {
        lines.Add($"{ind}QR code ({q.Format}): {q.Value}");
        if (q.Matrix is not { } m) return;
        for (int y = 0; y < m.Height; y++)
        {
            var sb = new StringBuilder(ind);
            for (int x = 0; x < m.Width; x++) sb.Append(m[x, y] ? "██" : "  ");
            lines.Add(sb.ToString());
        }
    }

    static string? TextOf(Label l)
    {
        var s = l.FormattedText is { } f ? f.ToString() : l.Text;
        return s == null ? null : Regex.Replace(s, @"\s+", " ").Trim();
    }

    static string Field(string? text, string? placeholder, bool password) =>
        string.IsNullOrEmpty(text) ? $"({placeholder?.Trim()})"
        : password ? new string('•', text.Length) : $"\"{text}\"";

    static Image? FirstImage(IVisualTreeElement e) =>
        e as Image ?? e.GetVisualChildren().Select(FirstImage).FirstOrDefault(i => i != null);

    static string ImageName(ImageSource? s) => s is FileImageSource f ? f.File : "image";
}
