/*
 * Once the page has loaded, sets up the map in decimal degrees and adds a server-backed layer
 * overlay. The overlay gets an indeterminate orange progress bar as its loading indicator, and the
 * map then zooms to a fixed starting extent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Browser;

using ThinkGeo.MapSuite.SilverlightCore;
using ThinkGeo.MapSuite.SilverlightEdition;


namespace SilverlightApplication
{
    [ScriptableType]
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(MainPage_Loaded);

        }

        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {

            Map1.MapUnit = GeographyUnit.DecimalDegree;

           
            NewServerLayerOverlay overlay = new NewServerLayerOverlay("NativeServer", "SilverlightMapConnector1");
         
            ProgressBar bar = new ProgressBar();
            bar.IsIndeterminate = true;
         
            bar.BorderBrush = new SolidColorBrush(Colors.Black);
            bar.BorderThickness = new Thickness(2);
            bar.Foreground = new SolidColorBrush(Colors.Orange);
            bar.Minimum = 0;
            bar.Maximum = 100;
            bar.Width = 400;
            bar.Height = 30;
            // A Canvas does not size itself to its children, so the loading canvas is given the
            // bar's 400 width explicitly.
            overlay.LoadingCanvas.Width = bar.Width;
            overlay.LoadingCanvas.Children.Add(bar);
           
            overlay.IsStretchEffectDisabled = true;
            Map1.Overlays.Add(overlay);

            // In decimal degrees these are longitudes and latitudes, spanning -135.7 to 113.5
            // across and 83.6 down to -53.
            Map1.CurrentExtent = new RectangleShape(-135.7, 83.6, 113.5, -53);
        }

        
    }
}
