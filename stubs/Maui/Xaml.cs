// Stand-in for Microsoft.Maui.Controls.Xaml: the run-time XAML loader (LoadFromXaml), its attributes, and the
// conversions from XAML's strings to property values.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Converters;

// Microsoft.Maui.Graphics maps the same URI to its own namespace with an XmlnsDefinitionAttribute of its own.
[assembly: Microsoft.Maui.Controls.XmlnsDefinition(XamlReader.MauiUri, "Microsoft.Maui.Controls")]
[assembly: Microsoft.Maui.Controls.XmlnsDefinition(XamlReader.MauiUri, "Microsoft.Maui.Controls.Shapes")]

namespace Microsoft.Maui.Controls
{
    /// <summary>Maps an XML namespace URI to a CLR namespace of the assembly it is declared in. XAML readers
    /// go by the attribute's name, so other assemblies may declare their own (Microsoft.Maui.Graphics does).</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XmlnsDefinitionAttribute(string xmlNamespace, string clrNamespace) : Attribute
    {
        public string XmlNamespace { get; } = xmlNamespace;
        public string ClrNamespace { get; } = clrNamespace;
    }

    /// <summary>Converts values to a property's type: XAML's strings, bound values, trigger values.</summary>
    static class TypeConversion
    {
        /// <summary>
        /// A CornerRadius here takes exactly four comma-separated numbers, and any other count
        /// throws. MAUI's converter also takes a single number, which it uses for all four corners.
        /// </summary>
        static readonly Dictionary<Type, Func<string, object>> parsers = new()
        {
            [typeof(Color)] = ParseColor,
            [typeof(Brush)] = s => new SolidColorBrush(ParseColor(s)),
            [typeof(Thickness)] = s => Numbers(s) switch
            {
                [var u] => new Thickness(u),
                [var h, var v] => new Thickness(h, v),
                [var l, var t, var r, var b] => new Thickness(l, t, r, b),
                _ => throw Bad(s, typeof(Thickness)),
            },
            [typeof(CornerRadius)] = s => Numbers(s) is [var tl, var tr, var bl, var br] ? new CornerRadius(tl, tr, bl, br) : throw Bad(s, typeof(CornerRadius)),
            [typeof(Rect)] = s => Numbers(s) is [var x, var y, var w, var h] ? new Rect(x, y, w, h) : throw Bad(s, typeof(Rect)),
            [typeof(GridLength)] = s => ParseGridLength(s),
            [typeof(RowDefinitionCollection)] = s => new RowDefinitionCollection(s.Split(',').Select(p => new RowDefinition(ParseGridLength(p))).ToArray()),
            [typeof(ColumnDefinitionCollection)] = s => new ColumnDefinitionCollection(s.Split(',').Select(p => new ColumnDefinition(ParseGridLength(p))).ToArray()),
            [typeof(LayoutOptions)] = s => typeof(LayoutOptions).GetField(s.Trim())?.GetValue(null) ?? throw Bad(s, typeof(LayoutOptions)),
            // Numbers, and the one named font size the XAML uses, at Android's size.
            [typeof(double)] = s => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d
                : s.Trim() == "Medium" ? 17 : throw Bad(s, typeof(double)),
        };

        // Strings are parsed; of other values, bound ones become text and a colour becomes a brush.
        public static object? To(object? value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (value is string s) return FromString(s, type);
            if (type == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (value is Color color && type == typeof(Brush)) return new SolidColorBrush(color);
            throw new InvalidCastException($"Cannot convert {value.GetType().Name} to {type.Name}.");
        }

        static object FromString(string s, Type type)
        {
            if (parsers.TryGetValue(type, out var parse)) return parse(s);
            if (type.IsEnum) return Enum.Parse(type, s, ignoreCase: true);
            if (typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
            // a type with a conversion from string: ImageSource (a file name)
            return type.GetMethod("op_Implicit", [typeof(string)])?.Invoke(null, [s]) ?? throw Bad(s, type);
        }

        static Color ParseColor(string s) => (Color?)new ColorTypeConverter().ConvertFromInvariantString(s.Trim()) ?? throw Bad(s, typeof(Color));

        static GridLength ParseGridLength(string s)
        {
            s = s.Trim();
            if (s.Equals("Auto", StringComparison.OrdinalIgnoreCase)) return GridLength.Auto;
            if (s.EndsWith('*')) return new GridLength(s.Length == 1 ? 1 : double.Parse(s[..^1], CultureInfo.InvariantCulture), GridUnitType.Star);
            return new GridLength(double.Parse(s, CultureInfo.InvariantCulture));
        }

        static double[] Numbers(string s) => s.Split(',').Select(p => double.Parse(p, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();

        static FormatException Bad(string s, Type type) => new($"'{s}' is not a {type.Name}.");
    }
}

namespace Microsoft.Maui.Controls.Xaml
{
    public enum XamlCompilationOptions { Compile }

    /// <summary>
    /// Here the attribute only carries its option, and every page is still read from its XAML at
    /// run time. In MAUI, the build compiles the XAML of classes marked this way.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) : Attribute
    {
        public XamlCompilationOptions XamlCompilationOptions { get; } = xamlCompilationOptions;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlFilePathAttribute(string filePath) : Attribute
    {
        public string FilePath { get; } = filePath;
    }

    public class XamlParseException(string message) : Exception(message);

    public static class Extensions
    {
        /// <summary>Builds <paramref name="view"/>'s tree from the XAML embedded in callingType's assembly whose x:Class is callingType.</summary>
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType) where TXaml : notnull
        {
            new XamlReader(view, callingType).Load(XamlResources.Find(callingType));
            return view;
        }
    }

    /// <summary>The embedded .xaml resources of an assembly, by x:Class.</summary>
    static class XamlResources
    {
        static readonly Dictionary<Assembly, Dictionary<string, XElement>> byAssembly = new();

        public static XElement Find(Type type)
        {
            if (!byAssembly.TryGetValue(type.Assembly, out var classes))
            {
                classes = new();
                foreach (var name in type.Assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
                {
                    using var stream = type.Assembly.GetManifestResourceStream(name)!;
                    var root = XDocument.Load(stream).Root!;
                    if (root.Attribute(XName.Get("Class", XamlReader.XUri))?.Value is { } cls) classes[cls] = root;
                }
                byAssembly[type.Assembly] = classes;
            }
            return classes.TryGetValue(type.FullName!, out var xaml) ? xaml
                : throw new XamlParseException($"No embedded XAML has x:Class=\"{type.FullName}\".");
        }
    }

    /// <summary>Creates the objects of one XAML document: elements by xmlns, attributes by conversion or markup
    /// extension, property elements, content, attached properties; handlers are the root's methods; x:Names outside
    /// templates go to the root's name scope and to its generated fields.</summary>
    sealed class XamlReader(object root, Type rootType)
    {
        public const string MauiUri = "http://schemas.microsoft.com/dotnet/2021/maui";
        public const string XUri = "http://schemas.microsoft.com/winfx/2009/xaml";
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(string Uri, string Name), Type> xmlnsTypes = new();
        readonly Dictionary<XElement, (object, HashSet<string>)> premade = new();

        public void Load(XElement element)
        {
            var names = new Dictionary<string, object>();
            if (root is Element e) e.NameScope = names;
            MakeNamed(element.Elements(), names, setFields: true);
            Fill(root, element, null, names, []);
        }

        // Each use of a template makes a new tree with its own name scope.
        object LoadTemplate(XElement element)
        {
            var names = new Dictionary<string, object>();
            MakeNamed([element], names, setFields: false);
            var obj = Create(element, null, names);
            if (obj is Element e) e.NameScope = names;
            return obj;
        }

        // As in MAUI, the named objects (outside templates) are made, and the generated fields set, before any
        // property is: a handler run while the tree is built finds them.
        void MakeNamed(IEnumerable<XElement> elements, Dictionary<string, object> names, bool setFields)
        {
            foreach (var element in elements.Where(e => e.Name.LocalName != "DataTemplate"))
            {
                if (element.Attribute(XName.Get("Name", XUri))?.Value is { } name)
                {
                    var made = Construct(ResolveType(element.Name, element), element, null);
                    premade[element] = made;
                    names[name] = made.Item1;
                    if (setFields) rootType.GetField(name, Members)?.SetValue(root, made.Item1);
                }
                MakeNamed(element.Elements(), names, setFields);
            }
        }

        object Create(XElement element, object? parent, Dictionary<string, object> names)
        {
            if (element.Name == XName.Get("String", XUri)) return element.Value;
            var type = ResolveType(element.Name, element);
            if (type == typeof(DataTemplate))
            {
                var content = element.Elements().Single();
                return new DataTemplate(() => LoadTemplate(content));
            }
            var (obj, used) = premade.Remove(element, out var made) ? made : Construct(type, element, parent);
            Fill(obj, element, parent, names, used);
            return obj;
        }

        // A type without a parameterless constructor takes its constructor's parameters from attributes (DataTrigger's TargetType).
        (object, HashSet<string>) Construct(Type type, XElement element, object? parent)
        {
            if (type.GetConstructor(Type.EmptyTypes) != null) return (Activator.CreateInstance(type)!, []);
            foreach (var ctor in type.GetConstructors())
            {
                var ps = ctor.GetParameters();
                var attrs = ps.Select(p => element.Attributes().FirstOrDefault(a => a.Name.LocalName.Equals(p.Name, StringComparison.OrdinalIgnoreCase))).ToList();
                if (attrs.Any(a => a == null)) continue;
                var args = ps.Select((p, i) => Value(attrs[i]!.Value, p.ParameterType, element, parent)).ToArray();
                return (ctor.Invoke(args), attrs.Select(a => a!.Name.LocalName).ToHashSet());
            }
            throw new XamlParseException($"Cannot create {type.Name}: no constructor fits its attributes.");
        }

        void Fill(object obj, XElement element, object? parent, Dictionary<string, object> names, HashSet<string> used)
        {
            foreach (var attribute in element.Attributes())
            {
                // x:Class, x:Name: the named objects are already in the name scope (MakeNamed)
                if (attribute.IsNamespaceDeclaration || attribute.Name.NamespaceName == XUri || used.Contains(attribute.Name.LocalName)) continue;
                SetAttribute(obj, attribute.Name.LocalName, attribute.Value, element, parent);
            }
            foreach (var child in element.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                if (dot > 0)   // <Type.Property>
                    Assign(obj, child.Name.LocalName[(dot + 1)..], child.Elements().Select(e => Create(e, obj, names)).ToList());
                else
                    Assign(obj, obj.GetType().GetCustomAttribute<ContentPropertyAttribute>()?.Name
                        ?? throw new XamlParseException($"{obj.GetType().Name} takes no content."), [Create(child, obj, names)]);
            }
        }

        void SetAttribute(object obj, string name, string raw, XElement element, object? parent)
        {
            var dot = name.IndexOf('.');
            if (dot > 0)   // attached property, e.g. Grid.Row, Shell.NavBarIsVisible
            {
                // The owner of an attached property is looked up in the element's default
                // namespace, whatever prefix the attribute carries. MAUI instead resolves a
                // prefixed owner, such as local:Type.Property, through that prefix's xmlns.
                var owner = ResolveType(element.GetDefaultNamespace() + name[..dot], element);
                var attached = FindBindableProperty(owner, name[(dot + 1)..]) ?? throw new XamlParseException($"{owner.Name} has no attached property {name[(dot + 1)..]}.");
                SetBindable((BindableObject)obj, attached, raw, element, parent);
                return;
            }
            var type = obj.GetType();
            if (type.GetEvent(name) is { } ev)
            {
                var handler = rootType.GetMethod(raw, Members) ?? throw new XamlParseException($"{rootType.Name} has no method {raw} for {name}.");
                ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType!, root, handler));
                return;
            }
            if (obj is BindableObject bindable && FindBindableProperty(type, name) is { } property)
            {
                SetBindable(bindable, property, raw, element, parent);
                return;
            }
            var clr = FindProperty(type, name);
            clr.SetValue(obj, Value(raw, clr.PropertyType, element, parent));
        }

        void SetBindable(BindableObject obj, BindableProperty property, string raw, XElement element, object? parent)
        {
            var value = Value(raw, property.ReturnType, element, parent);
            if (value is Binding binding) obj.SetBinding(property, binding);
            else obj.SetValue(property, value);
        }

        // A property element's children or an element's content: added to a collection property, else the one value set.
        static void Assign(object obj, string name, List<object> values)
        {
            var property = FindProperty(obj.GetType(), name);
            if (property.GetValue(obj) is IList list) values.ForEach(v => list.Add(v));
            else property.SetValue(obj, values.Single());
        }

        object? Value(string raw, Type type, XElement element, object? parent)
        {
            if (raw.StartsWith('{'))
            {
                var value = Markup(raw, element);
                return value is Binding ? value : TypeConversion.To(value, type);
            }
            if (type == typeof(Type)) return ResolveTypeName(raw, element);
            if (type == typeof(BindableProperty))   // a Setter's Property, of its trigger's TargetType
            {
                var target = (parent as TriggerBase)?.TargetType ?? throw new XamlParseException($"Setter Property=\"{raw}\" is not inside a trigger.");
                return FindBindableProperty(target, raw) ?? throw new XamlParseException($"{target.Name} has no bindable property {raw}.");
            }
            return TypeConversion.To(raw, type);
        }

        // {Binding …}, {x:Static …}, {DataTemplate …}
        object? Markup(string raw, XElement element)
        {
            var (name, args) = MarkupParser.Parse(raw);
            var positional = args.FirstOrDefault(a => a.Key == null).Value;
            string? Arg(string key) => args.FirstOrDefault(a => a.Key == key).Value;
            switch (name)
            {
                case "Binding":
                    // Only the path and StringFormat are read here, and Mode, Converter, Source
                    // and the other Binding arguments are ignored. MAUI applies them.
                    return new Binding(positional ?? ".", stringFormat: Arg("StringFormat"));
                case "x:Static":
                    var member = positional ?? throw new XamlParseException($"{raw}: no member.");
                    var dot = member.LastIndexOf('.');
                    var type = ResolveTypeName(member[..dot], element);
                    var memberName = member[(dot + 1)..];
                    // A member that is neither a public static field nor a public static property
                    // gives null here. MAUI throws a XamlParseException for it.
                    return type.GetField(memberName, BindingFlags.Public | BindingFlags.Static)?.GetValue(null)
                        ?? type.GetProperty(memberName, BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
                case "DataTemplate":
                    return new DataTemplate(ResolveTypeName(positional!, element));
                // Any other markup extension, such as StaticResource, x:Reference or x:Null,
                // throws here. MAUI supports them.
                default:
                    throw new XamlParseException($"Unknown markup extension {name} in {raw}.");
            }
        }

        Type ResolveTypeName(string prefixed, XElement element)
        {
            var colon = prefixed.IndexOf(':');
            var ns = colon < 0 ? element.GetDefaultNamespace() : element.GetNamespaceOfPrefix(prefixed[..colon])
                ?? throw new XamlParseException($"Unknown xmlns prefix in {prefixed}.");
            return ResolveType(ns + prefixed[(colon + 1)..], element);
        }

        Type ResolveType(XName name, XElement element)
        {
            var uri = name.NamespaceName;
            if (uri.StartsWith("clr-namespace:"))
            {
                var parts = uri["clr-namespace:".Length..].Split(';');
                var assemblyName = parts.Skip(1).FirstOrDefault(p => p.StartsWith("assembly="))?["assembly=".Length..];
                var assembly = assemblyName == null ? rootType.Assembly : Assembly.Load(assemblyName);
                return assembly.GetType(parts[0] + "." + name.LocalName)
                    ?? throw new XamlParseException($"No type {parts[0]}.{name.LocalName} in {assembly.GetName().Name} ({element.Name.LocalName}).");
            }
            if (xmlnsTypes.TryGetValue((uri, name.LocalName), out var known)) return known;
            foreach (var (clrNamespace, assembly) in XmlnsDefinitions(uri))
                if (assembly.GetType(clrNamespace + "." + name.LocalName) is { } type) return xmlnsTypes[(uri, name.LocalName)] = type;
            throw new XamlParseException($"No type {name.LocalName} in xmlns {uri}.");
        }

        // The XmlnsDefinition attributes of this assembly, the loaded ones and those the XAML's assembly references.
        IEnumerable<(string, Assembly)> XmlnsDefinitions(string uri)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies()
                .Concat(rootType.Assembly.GetReferencedAssemblies().Select(Assembly.Load))
                .Prepend(typeof(Element).Assembly).Distinct();
            foreach (var assembly in assemblies)
                foreach (var definition in assembly.GetCustomAttributesData().Where(d => d.AttributeType.Name == nameof(XmlnsDefinitionAttribute)))
                {
                    if (definition.ConstructorArguments is [{ Value: string xmlns }, { Value: string clrNamespace }] && xmlns == uri)
                        yield return (clrNamespace, assembly);
                }
        }

        static BindableProperty? FindBindableProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)?.GetValue(null) is BindableProperty p)
                    return p;
            return null;
        }

        static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is { } p) return p;
            throw new XamlParseException($"{type.Name} has no property {name}.");
        }
    }

    /// <summary>Splits "{Name a, Key=Value, Key='quoted \, value'}" into its name and arguments.</summary>
    static class MarkupParser
    {
        public static (string Name, List<KeyValuePair<string?, string>> Args) Parse(string s)
        {
            var i = 1;
            SkipSpaces(s, ref i);
            var start = i;
            while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != '}') i++;
            var name = s[start..i];
            var args = new List<KeyValuePair<string?, string>>();
            while (true)
            {
                SkipSpaces(s, ref i);
                if (i >= s.Length || s[i] == '}') break;
                if (s[i] == ',') { i++; continue; }
                var first = Read(s, ref i, stopAtEquals: true);
                if (i < s.Length && s[i] == '=')
                {
                    i++;
                    args.Add(new(first, Read(s, ref i, stopAtEquals: false)));
                }
                else args.Add(new(null, first));
            }
            return (name, args);
        }

        // A value in single quotes (\ escapes the next character), or text up to ',' '=' or '}'.
        static string Read(string s, ref int i, bool stopAtEquals)
        {
            SkipSpaces(s, ref i);
            var sb = new System.Text.StringBuilder();
            if (i < s.Length && s[i] == '\'')
            {
                for (i++; i < s.Length && s[i] != '\''; i++)
                {
                    if (s[i] == '\\' && i + 1 < s.Length) i++;
                    sb.Append(s[i]);
                }
                i++;
                SkipSpaces(s, ref i);
                return sb.ToString();
            }
            // Unquoted text stops at the first '}' or ','. So a nested extension, such as
            // Source={x:Reference page}, is cut short here, whereas MAUI parses nested markup
            // extensions.
            for (; i < s.Length && s[i] is not ('}' or ',') && !(stopAtEquals && s[i] == '='); i++) sb.Append(s[i]);
            return sb.ToString().Trim();
        }

        static void SkipSpaces(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
        }
    }
}
