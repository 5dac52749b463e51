// Stand-in for Microsoft.Maui.Controls' pages, Shell, Window, Application, resources and navigation.
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui
{
    public interface IActivationState { }
}

namespace Microsoft.Maui.Controls
{
    public class ResourceDictionary
    {
        readonly Dictionary<string, object> items = new();

        public ICollection<ResourceDictionary> MergedDictionaries { get; } = new List<ResourceDictionary>();

        public object this[string key]
        {
            get => TryGetValue(key, out var value) ? value : throw new KeyNotFoundException($"No resource named '{key}'.");
            set => items[key] = value;
        }

        public void Add(string key, object value) => items.Add(key, value);

        public bool TryGetValue(string key, out object value)
        {
            if (items.TryGetValue(key, out value!)) return true;
            foreach (var merged in MergedDictionaries.Reverse())
                if (merged.TryGetValue(key, out value)) return true;
            return false;
        }
    }

    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }
        IReadOnlyList<Page> ModalStack { get; }
        Task PushAsync(Page page);
        Task<Page?> PopAsync();
        Task PushModalAsync(Page page);
        Task<Page?> PopModalAsync();
    }

    /// <summary>The window's stacks: pushed pages, and modal pages above them. The user sees the top page.</summary>
    sealed class Navigator
    {
        public List<Page> Stack { get; } = new();
        public List<Page> Modal { get; } = new();
        public Page? CurrentPage => Modal.Count > 0 ? Modal[^1] : Stack.LastOrDefault();

        public void Show(Page page, List<Page> stack)
        {
            stack.Add(page);
            page.NavigationProxy.Attach(this);
            DeviceHost.OnShown(page);
        }

        public Task<Page?> Pop()
        {
            if (Stack.Count <= 1) return Task.FromResult<Page?>(null);
            var page = Stack[^1];
            Stack.RemoveAt(Stack.Count - 1);
            return Task.FromResult<Page?>(page);
        }

        public Task<Page?> PopModal()
        {
            if (Modal.Count == 0)
                return Task.FromException<Page?>(new InvalidOperationException("PopModalAsync failed because modal stack is currently empty."));
            var page = Modal[^1];
            Modal.RemoveAt(Modal.Count - 1);
            return Task.FromResult<Page?>(page);
        }
    }

    /// <summary>A page's Navigation. Until the page is shown, pushes are kept and then carried out in order, as MAUI's NavigationProxy does.</summary>
    sealed class NavigationProxy : INavigation
    {
        Navigator? inner;
        readonly List<(Page Page, bool Modal)> pending = new();

        public IReadOnlyList<Page> NavigationStack => inner?.Stack ?? pending.Where(p => !p.Modal).Select(p => p.Page).ToList();
        public IReadOnlyList<Page> ModalStack => inner?.Modal ?? pending.Where(p => p.Modal).Select(p => p.Page).ToList();

        public void Attach(Navigator navigator)
        {
            inner = navigator;
            var queued = pending.ToList();
            pending.Clear();
            foreach (var (page, modal) in queued) navigator.Show(page, modal ? navigator.Modal : navigator.Stack);
        }

        public Task PushAsync(Page page) => Push(page, false);
        public Task PushModalAsync(Page page) => Push(page, true);
        public Task<Page?> PopAsync() => inner?.Pop() ?? Task.FromResult(Unqueue(false));
        public Task<Page?> PopModalAsync() => inner?.PopModal() ?? Task.FromResult(Unqueue(true));

        Task Push(Page page, bool modal)
        {
            if (inner == null) pending.Add((page, modal));
            else inner.Show(page, modal ? inner.Modal : inner.Stack);
            return Task.CompletedTask;
        }

        Page? Unqueue(bool modal)
        {
            var i = pending.FindLastIndex(p => p.Modal == modal);
            if (i < 0) return null;
            var page = pending[i].Page;
            pending.RemoveAt(i);
            return page;
        }
    }

    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Of<Page, string>(nameof(Title));

        public string? Title { get => (string?)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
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
        View? content;

        public View? Content
        {
            get => content;
            set
            {
                if (content != null) content.Parent = null;
                content = value;
                if (value != null) value.Parent = this;
            }
        }

        internal override IEnumerable<Element> VisualChildren => content != null ? [content] : [];
    }

    public class ShellContent : Element
    {
        public DataTemplate? ContentTemplate { get; set; }
        public object? Content { get; set; }
        public string? Route { get; set; }
    }

    /// <summary>Shows its first ShellContent's page as the root of the window's navigation stack. Pages set its attached properties.</summary>
    [ContentProperty(nameof(Items))]
    public class Shell : Page
    {
        public static readonly BindableProperty NavBarIsVisibleProperty = BindableProperty.Of<Shell, bool>("NavBarIsVisible", true);
        public static readonly new BindableProperty BackgroundColorProperty = BindableProperty.Of<Shell, Color>("BackgroundColor");
        public static readonly BindableProperty TitleColorProperty = BindableProperty.Of<Shell, Color>("TitleColor");
        public static readonly BindableProperty ForegroundColorProperty = BindableProperty.Of<Shell, Color>("ForegroundColor");
        public static readonly BindableProperty FlyoutBehaviorProperty = BindableProperty.Of<Shell, FlyoutBehavior>("FlyoutBehavior", FlyoutBehavior.Flyout);

        public Shell() => Items = new OwnedCollection<ShellContent>(this);

        public IList<ShellContent> Items { get; }

        public static void SetBackgroundColor(BindableObject obj, Color value) => obj.SetValue(BackgroundColorProperty, value);
        public static void SetTitleColor(BindableObject obj, Color value) => obj.SetValue(TitleColorProperty, value);
        public static void SetForegroundColor(BindableObject obj, Color value) => obj.SetValue(ForegroundColorProperty, value);

        internal Page CreateFirstPage()
        {
            var item = Items.FirstOrDefault() ?? throw new InvalidOperationException("The Shell has no ShellContent.");
            return item.Content as Page ?? (Page)(item.ContentTemplate ?? throw new InvalidOperationException("The ShellContent has no page.")).CreateContent();
        }
    }

    public class Window : Element
    {
        public Window(Page page) => Page = page;

        public Page? Page { get; set; }
        internal Navigator Navigator { get; } = new();
    }

    public class Application : Element
    {
        public Application() => Current = this;

        public static Application? Current { get; set; }
        public ResourceDictionary Resources { get; set; } = new();
        public Page? MainPage { get; set; }

        protected internal virtual Window CreateWindow(IActivationState? activationState) =>
            new(MainPage ?? throw new NotImplementedException("Either set MainPage or override CreateWindow."));
    }
}
