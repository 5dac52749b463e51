// Stand-in for Microsoft.Maui.Controls' bindable objects: BindableObject, BindableProperty, Binding, IValueConverter.
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Dispatching;

namespace Microsoft.Maui.Controls;

public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object? oldValue, object? newValue);

public sealed class BindableProperty
{
    BindableProperty(string name, Type returnType, Type declaringType, object? defaultValue, BindingPropertyChangedDelegate? changed)
    {
        PropertyName = name;
        ReturnType = returnType;
        DeclaringType = declaringType;
        DefaultValue = defaultValue ?? (returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null ? Activator.CreateInstance(returnType) : null);
        Changed = changed;
    }

    public string PropertyName { get; }
    public Type ReturnType { get; }
    public Type DeclaringType { get; }
    public object? DefaultValue { get; }
    internal BindingPropertyChangedDelegate? Changed { get; }
    internal Func<BindableObject, object?, object?>? Coerce { get; init; }

    public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object? defaultValue = null,
        BindingMode defaultBindingMode = BindingMode.OneWay, BindingPropertyChangedDelegate? propertyChanged = null) =>
        new(propertyName, returnType, declaringType, defaultValue, propertyChanged);

    public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object? defaultValue = null,
        BindingMode defaultBindingMode = BindingMode.OneWay, BindingPropertyChangedDelegate? propertyChanged = null) =>
        new(propertyName, returnType, declaringType, defaultValue, propertyChanged);

    // Short form for the stand-in's own controls.
    internal static BindableProperty Of<TOwner, T>(string name, object? defaultValue = null, BindingPropertyChangedDelegate? changed = null,
        Func<BindableObject, object?, object?>? coerce = null) =>
        new(name, typeof(T), typeof(TOwner), defaultValue, changed) { Coerce = coerce };
}

/// <summary>Holds values of bindable properties. A value comes from SetValue or a binding; a trigger's setter
/// overrides it while the trigger is active. SetValue removes the property's binding, as in MAUI.</summary>
public abstract class BindableObject : INotifyPropertyChanged
{
    sealed class Slot
    {
        public object? Value;
        public bool IsSet;
        public BindingBase? Binding;
        public List<KeyValuePair<object, object?>>? Overrides;
    }

    readonly Dictionary<BindableProperty, Slot> slots = new();
    bool bindingContextIsLocal;

    public static readonly BindableProperty BindingContextProperty =
        BindableProperty.Of<BindableObject, object>(nameof(BindingContext), changed: (b, _, _) => b.OnBindingContextChanged());

    public object? BindingContext { get => GetValue(BindingContextProperty); set => SetValue(BindingContextProperty, value); }

    public IDispatcher Dispatcher => DeviceDispatcher.Main;

    public event PropertyChangedEventHandler? PropertyChanged;
    public event EventHandler? BindingContextChanged;

    public object? GetValue(BindableProperty property) =>
        slots.TryGetValue(property, out var s) ? Effective(property, s) : property.DefaultValue;

    public void SetValue(BindableProperty property, object? value)
    {
        if (property == BindingContextProperty) bindingContextIsLocal = true;
        Change(property, s => { s.Binding = null; Store(property, s, value); });
    }

    public void SetBinding(BindableProperty targetProperty, BindingBase binding)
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
        if (!bindingContextIsLocal) Change(BindingContextProperty, s => Store(BindingContextProperty, s, context));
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

    void ApplyBinding(BindableProperty property, BindingBase binding)
    {
        if (binding is not Binding b) return;
        var value = b.TryProduce(b.Source ?? BindingContext, property.ReturnType, out var v) ? v : property.DefaultValue;
        Change(property, s => Store(property, s, value));
    }

    Slot SlotOf(BindableProperty property)
    {
        if (!slots.TryGetValue(property, out var s)) slots[property] = s = new Slot();
        return s;
    }

    void Store(BindableProperty property, Slot s, object? value)
    {
        s.Value = property.Coerce != null ? property.Coerce(this, value) : value;
        s.IsSet = true;
    }

    static object? Effective(BindableProperty property, Slot s) =>
        s.Overrides is { Count: > 0 } o ? o[^1].Value : s.IsSet ? s.Value : property.DefaultValue;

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

public abstract class BindingBase
{
    public BindingMode Mode { get; set; }
    public string? StringFormat { get; set; }
}

public interface IValueConverter
{
    object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture);
    object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture);
}

/// <summary>Reads Path from the binding context (or Source), then applies Converter and StringFormat.</summary>
public sealed class Binding : BindingBase
{
    public Binding() { }

    public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter? converter = null,
        object? converterParameter = null, string? stringFormat = null, object? source = null)
    {
        Path = path;
        Mode = mode;
        Converter = converter;
        ConverterParameter = converterParameter;
        StringFormat = stringFormat;
        Source = source;
    }

    public string Path { get; set; } = ".";
    public IValueConverter? Converter { get; set; }
    public object? ConverterParameter { get; set; }
    public object? Source { get; set; }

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
        if (Converter != null) value = Converter.Convert(value, targetType, ConverterParameter, CultureInfo.CurrentCulture);
        if (StringFormat != null) value = string.Format(CultureInfo.CurrentCulture, StringFormat, value);
        try { value = TypeConversion.To(value, targetType); }
        catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException) { return false; }
        return true;
    }
}

public static class BindableObjectExtensions
{
    public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default,
        IValueConverter? converter = null, string? stringFormat = null) =>
        self.SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat: stringFormat));
}
