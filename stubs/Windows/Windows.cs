// Stand-in for the Windows Runtime (the UWP host), which no machine here runs: only the types and
// members that the app calls. Application.Start is one launch in a new window, kept open until a line
// or the end of standard input; the window's screen is standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml
{
    public class Application
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public static Application Current { get; private set; }

        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>();

        public DebugSettings DebugSettings { get; } = new DebugSettings();

        public event EventHandler<SuspendingEventArgs> Suspending;

        protected Application()
        {
            Current = this;
        }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args)
        {
        }

        /// <summary>
        /// Unlike UWP, whose Start runs the message loop while the system delivers launch and
        /// suspend, this stub calls the callback with null, calls OnLaunched once, waits for one
        /// Console.ReadLine, then raises Suspending.
        /// </summary>
        public static void Start(Action<object> callback)
        {
            Window.Current = new Window();
            callback(null);
            Current.OnLaunched(new LaunchActivatedEventArgs());
            Console.ReadLine();
            Current.Suspending?.Invoke(Current, new SuspendingEventArgs());
        }

        /// <summary>
        /// Unlike the platform's XAML loader, this reads only x:String resources for an Application
        /// and, for a page, only the root's first child, with attributes set as strings.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XElement root = XElement.Load(Path.Combine(AppContext.BaseDirectory, resourceLocator.AbsolutePath.TrimStart('/')));
            if (component is Application app)
            {
                foreach (XElement s in root.Descendants(X + "String"))
                {
                    app.Resources[(string)s.Attribute(X + "Key")] = s.Value;
                }
            }
            else
            {
                Page page = (Page)component;
                page.Content = Create(root.Elements().First(), page);
            }
        }

        private static FrameworkElement Create(XElement e, FrameworkElement scope)
        {
            Type type = ((IXamlMetadataProvider)Current).GetXamlType("Windows.UI.Xaml.Controls." + e.Name.LocalName);
            FrameworkElement element = (FrameworkElement)Activator.CreateInstance(type);
            foreach (XAttribute a in e.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (a.Name == X + "Name")
                {
                    scope.Names[a.Value] = element;
                }
                else
                {
                    type.GetProperty(a.Name.LocalName).SetValue(element, a.Value);
                }
            }
            foreach (XElement child in e.Elements())
            {
                ((Grid)element).Children.Add(Create(child, scope));
            }
            return element;
        }
    }

    public class DebugSettings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class Window
    {
        public static Window Current { get; internal set; }

        public FrameworkElement Content { get; set; }

        public void Activate()
        {
        }
    }

    public class FrameworkElement
    {
        internal Dictionary<string, object> Names = new Dictionary<string, object>();

        public object FindName(string name)
        {
            return Names.TryGetValue(name, out object found) ? found : null;
        }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public class Frame : FrameworkElement
    {
        public int CacheSize { get; set; }

        public object Content { get; set; }

        public bool Navigate(Type sourcePageType, object parameter)
        {
            // Unlike UWP, the parameter is ignored and no navigation events are raised; only the
            // page is created.
            Content = Activator.CreateInstance(sourcePageType);
            return true;
        }
    }

    public class Page : FrameworkElement
    {
        public FrameworkElement Content { get; set; }
    }

    public class Grid : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
    }

    public class ListView : FrameworkElement
    {
        private object _itemsSource;

        public string DisplayMemberPath { get; set; }

        public object ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                _itemsSource = value;
                // Unlike UWP, which shows the items in the list, this stub prints each item, or
                // its DisplayMemberPath property, to standard output.
                foreach (object item in (IEnumerable)value)
                {
                    Console.WriteLine(DisplayMemberPath == null ? item : item.GetType().GetProperty(DisplayMemberPath).GetValue(item));
                }
            }
        }
    }
}

namespace Windows.UI.Popups
{
    public class MessageDialog
    {
        private readonly string _content;

        public MessageDialog(string content)
        {
            _content = content;
        }

        public Task ShowAsync()
        {
            Console.WriteLine(_content);
            return Task.CompletedTask;
        }
    }
}

namespace Windows.UI.Xaml.Markup
{
    public interface IXamlMetadataProvider
    {
        Type GetXamlType(string fullName);
    }
}

namespace Windows.ApplicationModel
{
    public class SuspendingEventArgs
    {
        public SuspendingOperation SuspendingOperation { get; } = new SuspendingOperation();
    }

    public class SuspendingOperation
    {
        public SuspendingDeferral GetDeferral()
        {
            return new SuspendingDeferral();
        }
    }

    public class SuspendingDeferral
    {
        public void Complete()
        {
        }
    }
}

namespace Windows.ApplicationModel.Activation
{
    public enum ApplicationExecutionState
    {
        NotRunning,
        Terminated
    }

    public class LaunchActivatedEventArgs
    {
        public ApplicationExecutionState PreviousExecutionState { get; } = ApplicationExecutionState.NotRunning;

        public string Arguments { get; } = "";
    }
}

namespace Windows.Storage
{
    public class ApplicationData
    {
        public static ApplicationData Current { get; } = new ApplicationData();

        public ApplicationDataContainer LocalSettings { get; } = new ApplicationDataContainer();
    }

    public class ApplicationDataContainer
    {
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();
    }
}

namespace Windows.Security.Authentication.Web
{
    public static class WebAuthenticationBroker
    {
        public static Uri GetCurrentApplicationCallbackUri()
        {
            return new Uri("ms-app://local/");
        }
    }
}

namespace Windows.Data.Json
{
    public class JsonObject
    {
    }
}
