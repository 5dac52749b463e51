// Stand-in for Microsoft.Maui.Controls' bindable objects: BindableObject, BindableProperty, Binding, IValueConverter.
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Dispatching;

namespace Microsoft.Maui.Controls;

/// <summary>
/// Values are neither validated nor coerced here: Of takes only a change callback. MAUI's
/// BindableProperty.Create also accepts validateValue and coerceValue, and MAUI throws when
/// validation rejects a value.
/// </summary>
public sealed class BindableProperty
{
    BindableProperty(string name, Type returnType, object? defaultValue, Action<BindableObject, object?, object?>? changed)
    {
        PropertyName = name;
        ReturnType = returnType;
        DefaultValue = defaultValue;
        Changed = changed;
    }

    public string PropertyName { get; }
    public Type ReturnType { get; }
    public object? DefaultValue { get; }
    internal Action<BindableObject, object?, object?>? Changed { get; }

    // The stand-in's only way to make one: the controls' properties that are bound, set by triggers, attached or watched.
    internal static BindableProperty Of<T>(string name, T? defaultValue = default, Action<BindableObject, object?, object?>? changed = null) =>
        new(name, typeof(T), defaultValue, changed);
}

/// <summary>Holds values of bindable properties. A value comes from SetValue or a binding; a trigger's setter
/// overrides it while the trigger is active. SetValue removes the property's binding, as in MAUI.</summary>
public abstract class BindableObject : INotifyPropertyChanged
{
    sealed class Slot
    {
        public object? Value;
        public bool IsSet;
        public Binding? Binding;
        public List<KeyValuePair<object, object?>>? Overrides;

        public void Store(object? value) { Value = value; IsSet = true; }
    }

    readonly Dictionary<BindableProperty, Slot> slots = new();
    bool bindingContextIsLocal;

    public static readonly BindableProperty BindingContextProperty =
        BindableProperty.Of<object>(nameof(BindingContext), changed: (b, _, _) => b.OnBindingContextChanged());

    public object? BindingContext { get => GetValue(BindingContextProperty); set => SetValue(BindingContextProperty, value); }

    public IDispatcher Dispatcher => DeviceDispatcher.Main;

    public event PropertyChangedEventHandler? PropertyChanged;
    public event EventHandler? BindingContextChanged;

    public object? GetValue(BindableProperty property) =>
        slots.TryGetValue(property, out var s) ? Effective(property, s) : property.DefaultValue;

    public void SetValue(BindableProperty property, object? value)
    {
        if (property == BindingContextProperty) bindingContextIsLocal = true;
        Change(property, s => { s.Binding = null; s.Store(value); });
    }

    public void SetBinding(BindableProperty targetProperty, Binding binding)
    {
        SlotOf(targetProperty).Binding = binding;
        ApplyBinding(targetProperty, binding);
    }

    protected virtual void OnBindingContextChanged()
    {
        foreach (var (property, slot) in slots.ToList())
            if (slot.Binding != null) ApplyBinding(property, slot.Binding);
        BindingContextChanged?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    internal void SetInheritedBindingContext(object? context)
    {
        if (!bindingContextIsLocal) Change(BindingContextProperty, s => s.Store(context));
    }

    // A trigger's setter: its value wins over the set or bound one until it is removed; the last applied wins.
    internal void SetOverride(BindableProperty property, object key, object? value) => Change(property, s =>
    {
        s.Overrides ??= new();
        s.Overrides.RemoveAll(o => o.Key == key);
        s.Overrides.Add(new(key, value));
    });

    internal void RemoveOverride(BindableProperty property, object key)
    {
        if (slots.TryGetValue(property, out var slot) && slot.Overrides?.Any(o => o.Key == key) == true)
            Change(property, s => s.Overrides!.RemoveAll(o => o.Key == key));
    }

    void ApplyBinding(BindableProperty property, Binding binding)
    {
        var value = binding.TryProduce(BindingContext, property.ReturnType, out var v) ? v : property.DefaultValue;
        Change(property, s => s.Store(value));
    }

    Slot SlotOf(BindableProperty property)
    {
        if (!slots.TryGetValue(property, out var s)) slots[property] = s = new Slot();
        return s;
    }

    static object? Effective(BindableProperty property, Slot s) =>
        s.Overrides is { Count: > 0 } o ? o[^1].Value : s.IsSet ? s.Value : property.DefaultValue;

    /// <summary>
    /// Only PropertyChanged is raised here; MAUI also raises PropertyChanging before a bindable
    /// property changes.
    /// </summary>
    void Change(BindableProperty property, Action<Slot> change)
    {
        var slot = SlotOf(property);
        var old = Effective(property, slot);
        change(slot);
        var now = Effective(property, slot);
        if (Equals(old, now)) return;
        property.Changed?.Invoke(this, old, now);
        OnPropertyChanged(property.PropertyName);
    }
}

/// <summary>
/// Declares only Convert, while MAUI's IValueConverter also has ConvertBack; no binding in this
/// stub writes back to its source.
/// </summary>
public interface IValueConverter
{
    object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture);
}

/// <summary>Reads Path from the binding context, then applies Converter and StringFormat.</summary>
public sealed class Binding(string path, IValueConverter? converter = null, string? stringFormat = null)
{
    public string Path { get; } = path;
    public IValueConverter? Converter { get; } = converter;
    public string? StringFormat { get; } = stringFormat;

    /// <summary>False when the path cannot be followed (no context, or a missing property on the way).</summary>
    internal bool TryProduce(object? context, Type targetType, out object? value)
    {
        value = context;
        if (context == null) return false;
        foreach (var part in Path.Split('.', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            if (value?.GetType().GetProperty(part) is not { } p) return false;
            value = p.GetValue(value);
        }
        // The converter always gets a null parameter here, whereas MAUI passes the binding's
        // ConverterParameter.
        if (Converter != null) value = Converter.Convert(value, targetType, null, CultureInfo.CurrentCulture);
        if (StringFormat != null) value = string.Format(CultureInfo.CurrentCulture, StringFormat, value);
        value = TypeConversion.To(value, targetType);
        return true;
    }
}

public static class BindableObjectExtensions
{
    public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path,
        IValueConverter? converter = null, string? stringFormat = null) =>
        self.SetBinding(targetProperty, new Binding(path, converter, stringFormat));
}
