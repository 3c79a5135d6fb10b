// Stand-in for the Silverlight plug-in's runtime: called members only.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public struct Thickness
    {
        public Thickness(double uniformLength)
        { }
    }

    public class DependencyProperty
    { }

    public class DependencyObject
    {
        private Dictionary<DependencyProperty, object> values = new();

        public void SetValue(DependencyProperty property, object value)
        {
            values[property] = value;
        }

        public object GetValue(DependencyProperty property)
        {
            // Unset properties give null in this stub; Silverlight returns the property's default
            // value instead, such as 0 for Canvas.Left.
            return values.GetValueOrDefault(property);
        }
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public FrameworkElement Parent { get; internal set; }

        // An element fills its parent unless it has a size of its own.
        public double ActualWidth
        {
            // Silverlight fills ActualWidth and ActualHeight in a layout pass, and a Canvas does
            // not stretch its children; this stub computes them on every read from Width, else the
            // parent's size, else 0.
            get { return !double.IsNaN(Width) ? Width : Parent?.ActualWidth ?? 0; }
        }

        public double ActualHeight
        {
            get { return !double.IsNaN(Height) ? Height : Parent?.ActualHeight ?? 0; }
        }

        public event RoutedEventHandler Loaded;

        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class RoutedEventArgs : EventArgs
    { }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class StartupEventArgs : EventArgs
    { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }

        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public void Start(double width, double height)
        {
            Deployment.Current.Dispatcher.BeginInvoke(delegate
            {
                Startup?.Invoke(this, new StartupEventArgs());
                FrameworkElement root = (FrameworkElement)RootVisual;
                root.Width = width;
                root.Height = height;
                root.RaiseLoaded();
            });
        }

        internal void RaiseUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            UnhandledException?.Invoke(this, e);
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new();
        public Dispatcher Dispatcher { get; } = new();
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private Queue<Action> queue = new();

        public void BeginInvoke(Action work)
        {
            queue.Enqueue(work);
        }

        // One pass of the message loop; work queued during it waits for the next.
        public void Run()
        {
            for (int count = queue.Count; count > 0; count--)
            {
                try
                {
                    queue.Dequeue()();
                }
                catch (Exception exception)
                {
                    ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                    Application.Current.RaiseUnhandledException(e);
                    if (!e.Handled)
                    {
                        throw;
                    }
                }
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class UIElementCollection : Collection<UIElement>
    {
        private FrameworkElement owner;

        public UIElementCollection(FrameworkElement owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Silverlight throws when an element that already has a parent is added; this stub only
        /// reassigns Parent.
        /// </summary>
        protected override void InsertItem(int index, UIElement item)
        {
            ((FrameworkElement)item).Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }
    }

    public class Grid : Panel
    { }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty ZIndexProperty = new DependencyProperty();
        public static readonly DependencyProperty TopProperty = new DependencyProperty();
        public static readonly DependencyProperty LeftProperty = new DependencyProperty();
    }

    public class Control : FrameworkElement
    {
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
        public Brush Foreground { get; set; }
    }

    public class UserControl : Control
    {
        private UIElement content;

        public UIElement Content
        {
            get { return content; }
            set
            {
                content = value;
                ((FrameworkElement)value).Parent = this;
            }
        }
    }

    public class ProgressBar : Control
    {
        public bool IsIndeterminate { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
    }

    public class Image : FrameworkElement
    {
        private Uri source;

        public Uri Source
        {
            get { return source; }
            set
            {
                // Silverlight raises ImageOpened only after a real download succeeds; this stub
                // raises it on the next dispatcher pass without loading anything.
                source = value;
                // The download ends in a later pass.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ImageOpened?.Invoke(this, new RoutedEventArgs()); });
            }
        }

        public event EventHandler<RoutedEventArgs> ImageOpened;
    }
}

namespace System.Windows.Media
{
    public struct Color
    { }

    public static class Colors
    {
        public static readonly Color Black = new();
        public static readonly Color Orange = new();
    }

    public class Brush
    { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        { }
    }
}

namespace System.Windows.Browser
{
    public class ScriptableTypeAttribute : Attribute
    { }

    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new();
    }

    public class HtmlWindow
    {
        public object Eval(string code)
        {
            // Silverlight runs the code as JavaScript in the page; this stub only prints it and
            // returns null.
            Console.WriteLine(code);
            return null;
        }
    }
}

namespace System.Windows.Ink
{
    public class Stroke
    { }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard
    { }
}
