// What Silverlight's XAML build would generate from MainPage.xaml.
using System.Windows.Controls;
using ThinkGeo.MapSuite.SilverlightEdition;

namespace SilverlightApplication
{
    public partial class MainPage
    {
        internal Grid LayoutRoot;
        internal Map Map1;

        public void InitializeComponent()
        {
            LayoutRoot = new Grid();
            Map1 = new Map();
            LayoutRoot.Children.Add(Map1);
            Content = LayoutRoot;
        }
    }
}
