// Stand-in for Microsoft.Maui.Controls' controls: texts, buttons, inputs, images and web views, with their own rules
// (date part only, radio groups, picker index) and the members a device calls to act on them (SendClicked …).
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    [Flags]
    public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }

    public class Label : View
    {
        FormattedString? formattedText;

        public static readonly BindableProperty TextProperty = BindableProperty.Of<Label, string>(nameof(Text));
        public static readonly BindableProperty TextColorProperty = BindableProperty.Of<Label, Color>(nameof(TextColor));
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Of<Label, FontAttributes>(nameof(FontAttributes));
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Of<Label, double>(nameof(FontSize), 14.0);

        public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color? TextColor { get => (Color?)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty)!; set => SetValue(FontAttributesProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty)!; set => SetValue(FontSizeProperty, value); }
        public string? FontFamily { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
        public LineBreakMode LineBreakMode { get; set; } = LineBreakMode.WordWrap;
        public int MaxLines { get; set; } = -1;
        public Thickness Padding { get; set; }

        public FormattedString? FormattedText
        {
            get => formattedText;
            set
            {
                if (formattedText != null) formattedText.Parent = null;
                formattedText = value;
                if (value != null) value.Parent = this;
                OnPropertyChanged();
            }
        }

        internal override IEnumerable<Element> LogicalChildren => formattedText != null ? base.LogicalChildren.Append(formattedText) : base.LogicalChildren;
    }

    [ContentProperty(nameof(Spans))]
    public class FormattedString : Element
    {
        public FormattedString() => Spans = new OwnedCollection<Span>(this);

        public IList<Span> Spans { get; }

        internal override IEnumerable<Element> LogicalChildren => Spans;

        public override string ToString() => string.Concat(Spans.Select(s => s.Text));
    }

    public class Span : Element
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Of<Span, string>(nameof(Text), "");

        public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    }

    public class Button : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Of<Button, string>(nameof(Text));
        public static readonly BindableProperty TextColorProperty = BindableProperty.Of<Button, Color>(nameof(TextColor));
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Of<Button, FontAttributes>(nameof(FontAttributes));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Of<Button, object>(nameof(CommandParameter));

        public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color? TextColor { get => (Color?)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty)!; set => SetValue(FontAttributesProperty, value); }
        public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public double FontSize { get; set; } = 14;
        public string? FontFamily { get; set; }
        public int CornerRadius { get; set; } = -1;
        public Color? BorderColor { get; set; }
        public double BorderWidth { get; set; } = -1;
        public double CharacterSpacing { get; set; }
        public Thickness Padding { get; set; }

        public event EventHandler? Clicked;

        /// <summary>The user taps the button (a disabled one does nothing).</summary>
        public void SendClicked()
        {
            if (IsEnabled) Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ImageButton : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Of<ImageButton, ImageSource>(nameof(Source));

        public ImageSource? Source { get => (ImageSource?)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }

        public event EventHandler? Clicked;

        public void SendClicked()
        {
            if (IsEnabled) Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Entry : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Of<Entry, string>(nameof(Text));
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Of<Entry, string>(nameof(Placeholder));

        public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string? Placeholder { get => (string?)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public bool IsPassword { get; set; }
        public Color? TextColor { get; set; }
        public Color? PlaceholderColor { get; set; }
        public double FontSize { get; set; } = 14;
        public double CharacterSpacing { get; set; }
    }

    public enum EditorAutoSizeOption { Disabled, TextChanges }

    public class Editor : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Of<Editor, string>(nameof(Text));
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Of<Editor, string>(nameof(Placeholder));

        public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string? Placeholder { get => (string?)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public EditorAutoSizeOption AutoSize { get; set; }
    }

    /// <summary>Items to choose from; SelectedIndex is -1 (none) or an index of Items.</summary>
    public class Picker : View
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Of<Picker, string>(nameof(Title));
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Of<Picker, int>(nameof(SelectedIndex), -1,
            coerce: (b, v) => Math.Clamp((int)v!, -1, ((Picker)b).Items.Count - 1));

        public string? Title { get => (string?)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty)!; set => SetValue(SelectedIndexProperty, value); }
        public IList<string> Items { get; } = new List<string>();
        public Color? TitleColor { get; set; }
        public double FontSize { get; set; } = 14;
    }

    public class DateChangedEventArgs(DateTime oldDate, DateTime newDate) : EventArgs
    {
        public DateTime OldDate { get; } = oldDate;
        public DateTime NewDate { get; } = newDate;
    }

    /// <summary>Keeps the date part only; DateSelected is raised when it changes.</summary>
    public class DatePicker : View
    {
        public static readonly BindableProperty DateProperty = BindableProperty.Of<DatePicker, DateTime>(nameof(Date),
            changed: (b, o, n) => ((DatePicker)b).DateSelected?.Invoke(b, new DateChangedEventArgs((DateTime)o!, (DateTime)n!)),
            coerce: (_, v) => ((DateTime)v!).Date);

        public DatePicker() => Date = DateTime.Today;

        public DateTime Date { get => (DateTime)GetValue(DateProperty)!; set => SetValue(DateProperty, value); }
        public string Format { get; set; } = "d";

        public event EventHandler<DateChangedEventArgs>? DateSelected;
    }

    public class CheckBox : View
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Of<CheckBox, bool>(nameof(IsChecked));

        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty)!; set => SetValue(IsCheckedProperty, value); }
        public Color? Color { get; set; }
    }

    public class CheckedChangedEventArgs(bool value) : EventArgs
    {
        public bool Value { get; } = value;
    }

    /// <summary>Radio buttons with the same parent form a group: checking one unchecks the others first.</summary>
    public class RadioButton : View
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Of<RadioButton, bool>(nameof(IsChecked), changed: OnIsCheckedChanged);
        public static readonly BindableProperty ContentProperty = BindableProperty.Of<RadioButton, object>(nameof(Content));

        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty)!; set => SetValue(IsCheckedProperty, value); }
        public object? Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public Color? TextColor { get; set; }

        public event EventHandler<CheckedChangedEventArgs>? CheckedChanged;

        static void OnIsCheckedChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            var button = (RadioButton)bindable;
            var isChecked = (bool)newValue!;
            if (isChecked && button.Parent is Layout group)
                foreach (var other in group.Children.OfType<RadioButton>().Where(r => r != button).ToList())
                    other.IsChecked = false;
            button.CheckedChanged?.Invoke(button, new CheckedChangedEventArgs(isChecked));
        }
    }

    public abstract class ImageSource
    {
        public static ImageSource FromFile(string file) => new FileImageSource { File = file };
        public static ImageSource FromStream(Func<Stream> stream) => new StreamImageSource { Stream = _ => Task.FromResult(stream()) };
        public static implicit operator ImageSource(string source) => FromFile(source);
    }

    public sealed class FileImageSource : ImageSource
    {
        public string File { get; set; } = "";
    }

    public sealed class StreamImageSource : ImageSource
    {
        public Func<CancellationToken, Task<Stream>>? Stream { get; set; }
    }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Of<Image, ImageSource>(nameof(Source));

        public ImageSource? Source { get => (ImageSource?)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Aspect Aspect { get; set; }
    }

    public class BoxView : View { }

    public abstract class WebViewSource
    {
        public static implicit operator WebViewSource(string url) => new UrlWebViewSource { Url = url };
    }

    public sealed class UrlWebViewSource : WebViewSource
    {
        public string? Url { get; set; }
    }

    /// <summary>Shows Source; its platform view (Handler) is made, and WebViewHandler.Mapper run, when its page is shown.</summary>
    public class WebView : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Of<WebView, WebViewSource>(nameof(Source));

        public WebViewSource? Source { get => (WebViewSource?)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Handlers.WebViewHandler? Handler { get; internal set; }
    }
}

namespace Microsoft.Maui.Controls.Shapes
{
    public abstract class Shape : View
    {
        public Brush? Fill { get; set; }
    }

    public class RoundRectangle : Shape
    {
        public CornerRadius CornerRadius { get; set; }
    }
}
