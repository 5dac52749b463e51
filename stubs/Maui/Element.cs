// Stand-in for Microsoft.Maui.Controls' element tree: Element, VisualElement, View, layouts and the value types they use.
using System.Collections.ObjectModel;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace Microsoft.Maui
{
    public interface IVisualTreeElement
    {
        IReadOnlyList<IVisualTreeElement> GetVisualChildren();
    }

    public enum TextAlignment { Start, Center }
    public enum LineBreakMode { WordWrap, TailTruncation }
    public enum Aspect { AspectFit, AspectFill }
    public enum FlyoutBehavior { Disabled, Flyout }
    public enum GridUnitType { Absolute, Star, Auto }

    public readonly record struct Thickness(double Left, double Top, double Right, double Bottom)
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }
    }

    public readonly record struct CornerRadius(double TopLeft, double TopRight, double BottomLeft, double BottomRight);

    public readonly record struct GridLength(double Value, GridUnitType GridUnitType)
    {
        public GridLength(double value) : this(value, GridUnitType.Absolute) { }
        public static readonly GridLength Auto = new(1, GridUnitType.Auto);
        public static readonly GridLength Star = new(1, GridUnitType.Star);
    }
}

namespace Microsoft.Maui.Layouts
{
    public enum AbsoluteLayoutFlags { None, All }
}

namespace Microsoft.Maui.Controls
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute(string name) : Attribute
    {
        public string Name { get; } = name;
    }

    /// <summary>A node of the tree: its parent gives it the BindingContext unless it has its own; x:Names are looked up
    /// in the nearest name scope above. Setting Parent raises PropertyChanged, as in MAUI.</summary>
    public class Element : BindableObject, IVisualTreeElement
    {
        Element? parent;
        internal Dictionary<string, object>? NameScope;

        public Element? Parent
        {
            get => parent;
            set
            {
                if (parent == value) return;
                parent = value;
                SetInheritedBindingContext(value?.BindingContext);
                OnPropertyChanged();
            }
        }

        /// <summary>What is drawn under this element.</summary>
        internal virtual IEnumerable<Element> VisualChildren => [];

        /// <summary>What inherits this element's BindingContext.</summary>
        internal virtual IEnumerable<Element> LogicalChildren => VisualChildren;

        public object? FindByName(string name)
        {
            for (var e = this; e != null; e = e.parent)
                if (e.NameScope != null) return e.NameScope.GetValueOrDefault(name);
            return null;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var child in LogicalChildren.ToList()) child.SetInheritedBindingContext(BindingContext);
        }

        IReadOnlyList<IVisualTreeElement> IVisualTreeElement.GetVisualChildren() => VisualChildren.ToList<IVisualTreeElement>();
    }

    /// <summary>A collection that tells its owner what is added (children get their Parent, triggers their target).</summary>
    sealed class OwnedCollection<T>(Action<T> added) : Collection<T>
    {
        public OwnedCollection(Element owner) : this(i => ((Element)(object)i!).Parent = owner) { }

        /// <summary>
        /// Only insertion is watched: a child removed or replaced here keeps its Parent. MAUI
        /// clears the Parent of a child removed from a layout.
        /// </summary>
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); added(item); }
    }

    public abstract class Brush;

    public sealed class SolidColorBrush(Color color) : Brush
    {
        public Color Color { get; } = color;
    }

    public abstract class Behavior : BindableObject { }

    public class VisualElement : Element
    {
        public VisualElement() => Triggers = new OwnedCollection<TriggerBase>(t => t.Attach(this));

        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Of(nameof(IsVisible), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Of(nameof(IsEnabled), true);

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty)!; set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty)!; set => SetValue(IsEnabledProperty, value); }
        /// <summary>
        /// BackgroundColor, Background, Opacity and the size requests are plain properties here, so
        /// they raise no PropertyChanged and cannot take a binding or a trigger setter; in MAUI
        /// they are bindable.
        /// </summary>
        public Color? BackgroundColor { get; set; }
        public Brush? Background { get; set; }
        public double Opacity { get; set; } = 1;
        public double HeightRequest { get; set; } = -1;
        public double WidthRequest { get; set; } = -1;
        public IList<TriggerBase> Triggers { get; }
        /// <summary>
        /// A behavior added here is only stored and never attached to the element, whereas MAUI
        /// attaches each behavior added to Behaviors.
        /// </summary>
        public IList<Behavior> Behaviors { get; } = new List<Behavior>();
        public ResourceDictionary Resources { get => field ??= new(); set; }
    }

    public enum LayoutAlignment { Start, Center, End, Fill }

    public readonly record struct LayoutOptions(LayoutAlignment Alignment, bool Expands)
    {
        public static readonly LayoutOptions Start = new(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions CenterAndExpand = new(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new(LayoutAlignment.Fill, true);
    }

    public class View : VisualElement
    {
        public View() => GestureRecognizers = new OwnedCollection<GestureRecognizer>(this);

        public Thickness Margin { get; set; }
        public LayoutOptions HorizontalOptions { get; set; } = LayoutOptions.Fill;
        public LayoutOptions VerticalOptions { get; set; } = LayoutOptions.Fill;
        public IList<GestureRecognizer> GestureRecognizers { get; }

        internal override IEnumerable<Element> LogicalChildren => VisualChildren.Concat(GestureRecognizers);
    }

    /// <summary>Holds one Content view: ContentView, Frame, ScrollView.</summary>
    [ContentProperty(nameof(Content))]
    public class ContentView : View
    {
        /// <summary>
        /// Content is a plain property here, not a bindable one as in MAUI, so setting it raises no
        /// PropertyChanged.
        /// </summary>
        public View? Content { get; set { field = value; value?.Parent = this; } }
        public Thickness Padding { get; set; }

        internal override IEnumerable<Element> VisualChildren => Content != null ? [Content] : [];
    }

    public class Frame : ContentView
    {
        public Color? BorderColor { get; set; }
        public float CornerRadius { get; set; } = -1;
        public bool HasShadow { get; set; } = true;
    }

    public class ScrollView : ContentView;

    [ContentProperty(nameof(Children))]
    public abstract class Layout : View
    {
        protected Layout() => Children = new OwnedCollection<View>(this);

        public IList<View> Children { get; }
        public Thickness Padding { get; set; }

        internal override IEnumerable<Element> VisualChildren => Children;
    }

    public enum StackOrientation { Vertical }

    public class StackLayout : Layout
    {
        public StackOrientation Orientation { get; set; }
        public double Spacing { get; set; }
    }

    public class VerticalStackLayout : Layout;

    public class RowDefinition
    {
        public RowDefinition() { }
        public RowDefinition(GridLength height) => Height = height;
        public GridLength Height { get; set; } = GridLength.Star;
    }

    public class ColumnDefinition
    {
        public ColumnDefinition() { }
        public ColumnDefinition(GridLength width) => Width = width;
        public GridLength Width { get; set; } = GridLength.Star;
    }

    public class RowDefinitionCollection(params RowDefinition[] definitions) : List<RowDefinition>(definitions);
    public class ColumnDefinitionCollection(params ColumnDefinition[] definitions) : List<ColumnDefinition>(definitions);

    public class Grid : Layout
    {
        public static readonly BindableProperty RowProperty = BindableProperty.Of<int>("Row");
        public static readonly BindableProperty ColumnProperty = BindableProperty.Of<int>("Column");
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.Of("ColumnSpan", 1);

        public RowDefinitionCollection RowDefinitions { get; set; } = new();
        public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new();

        public static void SetRow(BindableObject view, int value) => view.SetValue(RowProperty, value);
        public static void SetColumn(BindableObject view, int value) => view.SetValue(ColumnProperty, value);
    }

    public class AbsoluteLayout : Layout
    {
        public static readonly BindableProperty LayoutBoundsProperty = BindableProperty.Of<Rect>("LayoutBounds");
        public static readonly BindableProperty LayoutFlagsProperty = BindableProperty.Of<AbsoluteLayoutFlags>("LayoutFlags");
    }

    public static class SemanticProperties
    {
        public static readonly BindableProperty HintProperty = BindableProperty.Of<string>("Hint");
    }
}
