// The start: does the Silverlight plug-in's part for the application.
using System;
using System.Windows;
using System.Windows.Controls;
using SilverlightApplication;

public static class Program
{
    public static void Main(string[] args)
    {
        // With fewer than two arguments, including exactly one, the size falls back to 800 by 600;
        // otherwise only the first two arguments are parsed, and a non-numeric one makes
        // double.Parse throw.
        string[] size = args.Length > 1 ? args : new string[] { "800", "600" };
        App app = new App();
        app.Start(double.Parse(size[0]), double.Parse(size[1]));
        // Each Run executes only work queued before it began, so callbacks queued during the
        // startup pass, such as tile image notifications, wait for the second pass; printing after
        // each pass shows the tree at both stages.
        for (int pass = 1; pass <= 2; pass++)
        {
            Deployment.Current.Dispatcher.Run();
            Console.WriteLine("After pass " + pass + ":");
            Write((FrameworkElement)app.RootVisual, "");
        }
    }

    private static void Write(FrameworkElement element, string indent)
    {
        object left = element.GetValue(Canvas.LeftProperty);
        object top = element.GetValue(Canvas.TopProperty);
        // A position is printed when either attached value is set; unset values read as null here,
        // so elements that were never placed print no position.
        string at = (left ?? top) != null ? $" at {left},{top}" : "";
        Console.WriteLine($"{indent}{element.GetType().Name} {element.Visibility}{at} {element.ActualWidth}x{element.ActualHeight}");
        // Only UserControl content and Panel children are followed; any other element ends its
        // branch.
        if (element is UserControl)
        {
            Write((FrameworkElement)((UserControl)element).Content, indent + "  ");
        }
        if (element is Panel)
        {
            foreach (FrameworkElement child in ((Panel)element).Children)
            {
                Write(child, indent + "  ");
            }
        }
    }
}
