// Stand-in for Microsoft.Maui.Controls' controls: texts, buttons, inputs, images and web views, with their own rules
// (date part only, radio groups, picker index) and the members a device calls to act on them (SendClicked …).
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    public enum FontAttributes { None, Bold }

    public class Label : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Of<string>(nameof(Text));
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Of<FontAttributes>(nameof(FontAttributes));

        public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty)!; set => SetValue(FontAttributesProperty, value); }
        /// <summary>
        /// TextColor and the properties below are plain properties in this stub, with no
        /// BindableProperty fields as MAUI's Label has.
        /// </summary>
        public Color? TextColor { get; set; }
        public double FontSize { get; set; } = 14;
        public string? FontFamily { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
        public LineBreakMode LineBreakMode { get; set; }
        public int MaxLines { get; set; } = -1;
        public Thickness Padding { get; set; }
        public FormattedString? FormattedText { get; set { field = value; value?.Parent = this; } }

        internal override IEnumerable<Element> LogicalChildren => FormattedText != null ? base.LogicalChildren.Append(FormattedText) : base.LogicalChildren;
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
        public static readonly BindableProperty TextProperty = BindableProperty.Of(nameof(Text), "");

        public string? Text { get => (string?)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    }

    public class Button : View
    {
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Of<object>(nameof(CommandParameter));

        public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public string? Text { get; set; }
        public Color? TextColor { get; set; }
        public FontAttributes FontAttributes { get; set; }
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
            // Only Clicked is raised; this stub's Button has no Command to run, unlike MAUI's.
            if (IsEnabled) Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ImageButton : View
    {
        public ImageSource? Source { get; set; }

        public event EventHandler? Clicked;

        public void SendClicked()
        {
            if (IsEnabled) Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>What Entry and Editor share: the text typed and the placeholder shown while there is none.</summary>
    public class InputView : View
    {
        /// <summary>
        /// Setting Text raises no TextChanged event in this stub, unlike MAUI's InputView, so the
        /// device's type command only stores the new text.
        /// </summary>
        public string? Text { get; set; }
        public string? Placeholder { get; set; }
    }

    public class Entry : InputView
    {
        public bool IsPassword { get; set; }
        public Color? TextColor { get; set; }
        public Color? PlaceholderColor { get; set; }
        public double FontSize { get; set; } = 14;
        public double CharacterSpacing { get; set; }
    }

    public enum EditorAutoSizeOption { Disabled, TextChanges }

    public class Editor : InputView
    {
        public EditorAutoSizeOption AutoSize { get; set; }
    }

    /// <summary>Items to choose from; SelectedIndex is -1 (none) or an index of Items.</summary>
    public class Picker : View
    {
        public string? Title { get; set; }
        /// <summary>
        /// Clamped to -1 through the last index as in MAUI, but no SelectedIndexChanged event is
        /// raised here.
        /// </summary>
        public int SelectedIndex { get; set => field = Math.Clamp(value, -1, Items.Count - 1); } = -1;
        public IList<string> Items { get; } = new List<string>();
        public Color? TitleColor { get; set; }
        public double FontSize { get; set; } = 14;
    }

    public class DateChangedEventArgs : EventArgs;

    /// <summary>Keeps the date part only; DateSelected is raised when it changes.</summary>
    public class DatePicker : View
    {
        public DateTime Date
        {
            get;
            set
            {
                if (field == value.Date) return;
                field = value.Date;
                DateSelected?.Invoke(this, new DateChangedEventArgs());
            }
        } = DateTime.Today;

        public string Format { get; set; } = "d";

        public event EventHandler<DateChangedEventArgs>? DateSelected;
    }

    public class CheckBox : View
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Of<bool>(nameof(IsChecked));

        /// <summary>
        /// No CheckedChanged event is raised in this stub, unlike MAUI's CheckBox, so toggling only
        /// stores the value.
        /// </summary>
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
        public object? Content { get; set; }
        public Color? TextColor { get; set; }

        public bool IsChecked
        {
            get;
            set
            {
                if (field == value) return;
                field = value;
                // Groups only by the parent Layout; this stub has no GroupName, which MAUI also
                // groups by.
                if (value && Parent is Layout group)
                    foreach (var other in group.Children.OfType<RadioButton>().Where(r => r != this).ToList())
                        other.IsChecked = false;
                CheckedChanged?.Invoke(this, new CheckedChangedEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangedEventArgs>? CheckedChanged;
    }

    public abstract class ImageSource
    {
        public static ImageSource FromStream(Func<Stream> stream) => new StreamImageSource { Stream = _ => Task.FromResult(stream()) };
        public static ImageSource FromStream(Func<CancellationToken, Task<Stream>> stream) => new StreamImageSource { Stream = stream };
        public static implicit operator ImageSource(string file) => new FileImageSource { File = file };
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
        public static readonly BindableProperty SourceProperty = BindableProperty.Of<ImageSource>(nameof(Source));

        public ImageSource? Source { get => (ImageSource?)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Aspect Aspect { get; set; }
    }

    public class BoxView : View;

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
        public WebViewSource? Source { get; set; }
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
