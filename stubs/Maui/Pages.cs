// Stand-in for Microsoft.Maui.Controls' pages, Shell, Window, Application, resources and navigation.
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui
{
    public interface IActivationState { }
}

namespace Microsoft.Maui.Controls
{
    /// <summary>Resources by key; the merged dictionaries are kept (nothing looks a key up in them).</summary>
    public class ResourceDictionary
    {
        readonly Dictionary<string, object> items = new();

        public ICollection<ResourceDictionary> MergedDictionaries { get; } = new List<ResourceDictionary>();

        public object this[string key] => items[key];

        public void Add(string key, object value) => items.Add(key, value);
    }

    public interface INavigation
    {
        Task PushAsync(Page page);
        Task<Page?> PopAsync();
        Task<Page?> PopModalAsync();
    }

    /// <summary>The window's navigation stack; the user sees its top page. Nothing is pushed modally.</summary>
    sealed class Navigator
    {
        public List<Page> Stack { get; } = new();

        public void Show(Page page)
        {
            Stack.Add(page);
            page.NavigationProxy.Attach(this);
            DeviceHost.OnShown(page);
        }

        public Page? Pop()
        {
            if (Stack.Count <= 1) return null;
            var page = Stack[^1];
            Stack.RemoveAt(Stack.Count - 1);
            return page;
        }
    }

    /// <summary>A page's Navigation. Until the page is shown, pushes are kept and then carried out in order, as MAUI's NavigationProxy does.</summary>
    sealed class NavigationProxy : INavigation
    {
        Navigator? inner;
        readonly List<Page> pending = new();

        public void Attach(Navigator navigator)
        {
            inner = navigator;
            var queued = pending.ToList();
            pending.Clear();
            queued.ForEach(navigator.Show);
        }

        public Task PushAsync(Page page)
        {
            if (inner == null) pending.Add(page);
            else inner.Show(page);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Before the page is shown this throws, while MAUI's NavigationProxy removes the last
        /// queued page from its list and returns it.
        /// </summary>
        public Task<Page?> PopAsync() => Task.FromResult((inner ?? throw new InvalidOperationException("The page is not shown.")).Pop());

        // No page is ever pushed modally: a shown page's window has an empty modal stack, a page not yet shown no queued modal page.
        public Task<Page?> PopModalAsync() => inner == null ? Task.FromResult<Page?>(null)
            : Task.FromException<Page?>(new InvalidOperationException("PopModalAsync failed because modal stack is currently empty."));
    }

    public class Page : VisualElement
    {
        public string? Title { get; set; }
        public INavigation Navigation => NavigationProxy;
        internal NavigationProxy NavigationProxy { get; } = new();

        /// <summary>Shown by the device; completes at once.</summary>
        public Task DisplayAlert(string title, string message, string cancel) => DeviceHost.Alert(title, message, cancel, null);

        /// <summary>Asks the user; completes with true for <paramref name="accept"/> when the device answers.</summary>
        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel) => DeviceHost.Alert(title, message, accept, cancel);
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : Page
    {
        public View? Content { get; set { field = value; value?.Parent = this; } }

        internal override IEnumerable<Element> VisualChildren => Content != null ? [Content] : [];
    }

    public class ShellContent : Element
    {
        public DataTemplate? ContentTemplate { get; set; }
        public string? Route { get; set; }
    }

    /// <summary>Shows its first ShellContent's page as the root of the window's navigation stack. Pages set its attached properties.</summary>
    [ContentProperty(nameof(Items))]
    public class Shell : Page
    {
        public static readonly BindableProperty NavBarIsVisibleProperty = BindableProperty.Of("NavBarIsVisible", true);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Of<Color>("BackgroundColor");
        public static readonly BindableProperty TitleColorProperty = BindableProperty.Of<Color>("TitleColor");
        public static readonly BindableProperty ForegroundColorProperty = BindableProperty.Of<Color>("ForegroundColor");
        public static readonly BindableProperty FlyoutBehaviorProperty = BindableProperty.Of("FlyoutBehavior", FlyoutBehavior.Flyout);

        public Shell() => Items = new OwnedCollection<ShellContent>(this);

        public IList<ShellContent> Items { get; }

        public static void SetBackgroundColor(BindableObject obj, Color value) => obj.SetValue(BackgroundColorProperty, value);
        public static void SetTitleColor(BindableObject obj, Color value) => obj.SetValue(TitleColorProperty, value);
        public static void SetForegroundColor(BindableObject obj, Color value) => obj.SetValue(ForegroundColorProperty, value);

        internal Page CreateFirstPage()
        {
            var item = Items.FirstOrDefault() ?? throw new InvalidOperationException("The Shell has no ShellContent.");
            return (Page)(item.ContentTemplate ?? throw new InvalidOperationException("The ShellContent has no page.")).CreateContent();
        }
    }

    /// <summary>Shows its page (a Shell: its first ShellContent's page) as the root of its navigation stack; a new page replaces the whole stack.</summary>
    public class Window(Page page) : Element
    {
        public Page Page { get; set { field = value; Navigator.Stack.Clear(); Show(); } } = page;
        internal Navigator Navigator { get; } = new();

        internal void Show() => Navigator.Show(Page is Shell shell ? shell.CreateFirstPage() : Page);
    }

    public abstract class Application : Element
    {
        protected Application() => Current = this;

        public static Application? Current { get; private set; }
        public IReadOnlyList<Window> Windows { get; internal set; } = [];
        public ResourceDictionary Resources { get; set; } = new();

        protected internal abstract Window CreateWindow(IActivationState? activationState);
    }
}
