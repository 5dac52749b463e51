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
    View? view;

    public View? View
    {
        get => view;
        set
        {
            if (view != null) view.Parent = null;
            view = value;
            if (value != null) value.Parent = this;
        }
    }

    internal override IEnumerable<Element> VisualChildren => view != null ? [view] : [];
}

public enum ListViewSelectionMode { None, Single }

public class ItemTappedEventArgs(object? group, object? item, int itemIndex) : EventArgs
{
    public object? Group { get; } = group;
    public object? Item { get; } = item;
    public int ItemIndex { get; } = itemIndex;
}

public class SelectedItemChangedEventArgs(object? selectedItem, int selectedItemIndex) : EventArgs
{
    public object? SelectedItem { get; } = selectedItem;
    public int SelectedItemIndex { get; } = selectedItemIndex;
}

/// <summary>One cell per item of ItemsSource, made from ItemTemplate with the item as its BindingContext;
/// the cells are made anew when ItemsSource or ItemTemplate changes.</summary>
public class ListView : View
{
    readonly List<Cell> cells = new();
    DataTemplate? itemTemplate;

    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Of<ListView, IEnumerable>(nameof(ItemsSource),
        changed: (b, _, _) => ((ListView)b).MakeCells());
    public static readonly BindableProperty SelectedItemProperty = BindableProperty.Of<ListView, object>(nameof(SelectedItem),
        changed: (b, _, n) => ((ListView)b).ItemSelected?.Invoke(b, new SelectedItemChangedEventArgs(n, ((ListView)b).IndexOf(n))));

    public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
    public object? SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
    public ListViewSelectionMode SelectionMode { get; set; } = ListViewSelectionMode.Single;
    public bool HasUnevenRows { get; set; }

    public DataTemplate? ItemTemplate
    {
        get => itemTemplate;
        set { itemTemplate = value; MakeCells(); }
    }

    public event EventHandler<ItemTappedEventArgs>? ItemTapped;
    public event EventHandler<SelectedItemChangedEventArgs>? ItemSelected;

    internal override IEnumerable<Element> VisualChildren => cells;

    /// <summary>The user taps row <paramref name="index"/>: it becomes SelectedItem (unless SelectionMode is None), then ItemTapped is raised.</summary>
    public void NotifyRowTapped(int index, Cell? cell = null)
    {
        var item = ItemsSource?.Cast<object?>().ElementAt(index);
        if (SelectionMode != ListViewSelectionMode.None) SelectedItem = item;
        ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item, index));
    }

    int IndexOf(object? item) => ItemsSource?.Cast<object?>().ToList().IndexOf(item) ?? -1;

    void MakeCells()
    {
        foreach (var cell in cells) cell.Parent = null;
        cells.Clear();
        foreach (var item in ItemsSource ?? Array.Empty<object>())
        {
            var content = itemTemplate?.CreateContent() ?? new Label { Text = item?.ToString() };
            var cell = content as Cell ?? new ViewCell { View = (View)content };
            cell.BindingContext = item;
            cell.Parent = this;
            cells.Add(cell);
        }
    }
}

public abstract class TriggerBase : BindableObject
{
    protected TriggerBase(Type targetType) => TargetType = targetType;

    public Type TargetType { get; }

    internal abstract void Attach(BindableObject target);
    internal abstract void Detach(BindableObject target);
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
    public BindingBase? Binding { get; set; }
    public object? Value { get; set; }
    public IList<Setter> Setters { get; } = new List<Setter>();

    internal override void Attach(BindableObject target)
    {
        target.BindingContextChanged += OnContextChanged;
        Evaluate(target);
    }

    internal override void Detach(BindableObject target)
    {
        target.BindingContextChanged -= OnContextChanged;
        foreach (var setter in Setters) target.RemoveOverride(setter.Property!, setter);
    }

    void OnContextChanged(object? sender, EventArgs e) => Evaluate((BindableObject)sender!);

    void Evaluate(BindableObject target)
    {
        var active = Binding is Controls.Binding b && b.TryProduce(b.Source ?? target.BindingContext, typeof(object), out var value) && Matches(value);
        foreach (var setter in Setters)
            if (active) target.SetOverride(setter.Property!, setter, TypeConversion.To(setter.Value, setter.Property!.ReturnType));
            else target.RemoveOverride(setter.Property!, setter);
    }

    bool Matches(object? value)
    {
        if (value == null || Value == null) return value == Value;
        try { return Equals(value, TypeConversion.To(Value, value.GetType())); }
        catch (Exception e) when (e is FormatException or InvalidCastException or ArgumentException or OverflowException) { return false; }
    }
}

public abstract class GestureRecognizer : Element { }

public class TappedEventArgs(object? parameter) : EventArgs
{
    public object? Parameter { get; } = parameter;
}

public class TapGestureRecognizer : GestureRecognizer
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Of<TapGestureRecognizer, ICommand>(nameof(Command));
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Of<TapGestureRecognizer, object>(nameof(CommandParameter));

    public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

    public event EventHandler<TappedEventArgs>? Tapped;

    /// <summary>The user taps <paramref name="sender"/>: runs Command, then raises Tapped.</summary>
    public void SendTapped(View sender)
    {
        if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
        Tapped?.Invoke(sender, new TappedEventArgs(CommandParameter));
    }
}
