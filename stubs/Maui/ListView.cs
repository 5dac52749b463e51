// Stand-in for Microsoft.Maui.Controls' ListView, cells, data templates, triggers and gesture recognizers.
using System.Collections;
using System.Windows.Input;

namespace Microsoft.Maui.Controls;

/// <summary>Makes content: from XAML, from a type (new page each time) or from a function.</summary>
public class DataTemplate
{
    readonly Func<object> create;

    public DataTemplate(Func<object> loadTemplate) => create = loadTemplate;
    public DataTemplate(Type type) => create = () => Activator.CreateInstance(type)!;

    public object CreateContent() => create();
}

public abstract class Cell : Element { }

[ContentProperty(nameof(View))]
public class ViewCell : Cell
{
    public View? View { get; set { field = value; value?.Parent = this; } }

    internal override IEnumerable<Element> VisualChildren => View != null ? [View] : [];
}

public enum ListViewSelectionMode { None, Single }

public class ItemTappedEventArgs(object? item) : EventArgs
{
    public object? Item { get; } = item;
}

// Named by handlers of the app that no XAML wires to an ItemSelected; never raised here.
public class SelectedItemChangedEventArgs : EventArgs;

/// <summary>One cell per item of ItemsSource, made from ItemTemplate with the item as its BindingContext;
/// the cells are made anew when ItemsSource or ItemTemplate changes.</summary>
public class ListView : View
{
    readonly List<Cell> cells = new();

    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Of<IEnumerable>(nameof(ItemsSource),
        changed: (b, _, _) => ((ListView)b).MakeCells());

    public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
    public ListViewSelectionMode SelectionMode { get; set; } = ListViewSelectionMode.Single;
    public bool HasUnevenRows { get; set; }

    public DataTemplate? ItemTemplate { get; set { field = value; MakeCells(); } }

    public event EventHandler<ItemTappedEventArgs>? ItemTapped;

    internal override IEnumerable<Element> VisualChildren => cells;

    /// <summary>The user taps row <paramref name="index"/>: ItemTapped is raised with its item.</summary>
    public void NotifyRowTapped(int index, Cell? cell = null) =>
        ItemTapped?.Invoke(this, new ItemTappedEventArgs(ItemsSource?.Cast<object?>().ElementAt(index)));

    void MakeCells()
    {
        foreach (var cell in cells) cell.Parent = null;
        cells.Clear();
        foreach (var item in ItemsSource ?? Array.Empty<object>())
        {
            var cell = (Cell)ItemTemplate!.CreateContent();
            cell.BindingContext = item;
            cell.Parent = this;
            cells.Add(cell);
        }
    }
}

public abstract class TriggerBase(Type targetType) : BindableObject
{
    public Type TargetType { get; } = targetType;

    internal abstract void Attach(BindableObject target);
}

public sealed class Setter
{
    public BindableProperty? Property { get; set; }
    public object? Value { get; set; }
}

/// <summary>Applies its Setters to the target while Binding, read from the target's BindingContext, equals Value
/// (Value converted to the bound value's type); takes them back when it no longer does.</summary>
[ContentProperty(nameof(Setters))]
public sealed class DataTrigger(Type targetType) : TriggerBase(targetType)
{
    public Binding? Binding { get; set; }
    public object? Value { get; set; }
    public IList<Setter> Setters { get; } = new List<Setter>();

    internal override void Attach(BindableObject target)
    {
        target.BindingContextChanged += OnContextChanged;
        Evaluate(target);
    }

    void OnContextChanged(object? sender, EventArgs e) => Evaluate((BindableObject)sender!);

    void Evaluate(BindableObject target)
    {
        var active = Binding != null && Binding.TryProduce(target.BindingContext, typeof(object), out var value) && Matches(value);
        foreach (var setter in Setters)
            if (active) target.SetOverride(setter.Property!, setter, TypeConversion.To(setter.Value, setter.Property!.ReturnType));
            else target.RemoveOverride(setter.Property!, setter);
    }

    bool Matches(object? value) =>
        value == null || Value == null ? value == Value : Equals(value, TypeConversion.To(Value, value.GetType()));
}

public abstract class GestureRecognizer : Element { }

public class TappedEventArgs : EventArgs;

public class TapGestureRecognizer : GestureRecognizer
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Of<ICommand>(nameof(Command));

    public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

    public event EventHandler<TappedEventArgs>? Tapped;

    /// <summary>The user taps <paramref name="sender"/>: runs Command, then raises Tapped.</summary>
    public void SendTapped(View sender)
    {
        if (Command?.CanExecute(null) == true) Command.Execute(null);
        Tapped?.Invoke(sender, new TappedEventArgs());
    }
}
