using System;
using System.Windows;
using System.Windows.Controls;
using ThinkGeo.MapSuite.SilverlightEdition;
using ThinkGeo.MapSuite.SilverlightCore;

namespace SilverlightApplication
{
    /// <summary>
    /// Shows LoadingCanvas while tiles for a draw are loading and collapses it once every counted
    /// tile has opened.
    /// </summary>
    public class NewServerLayerOverlay : ServerLayerOverlay
    {
        private Canvas loadingCanvas;
        private int tileCount;

        public NewServerLayerOverlay()
        { }

        public NewServerLayerOverlay(string id, string connectorId)
            : base(id, connectorId)
        {
            loadingCanvas = new Canvas();
        }

        public Canvas LoadingCanvas
        {
            get { return loadingCanvas; }
            set { loadingCanvas = value; }
        }

        protected override void InitializeCore()
        {
            base.InitializeCore();

            Canvas canvas = (Canvas)OverlayElement;
            // A high ZIndex keeps the indicator above the tile canvases added to the same overlay
            // element.
            loadingCanvas.SetValue(Canvas.ZIndexProperty, 9999);

            // Unset Height or Width is NaN; that axis is left unpositioned rather than offset by
            // NaN.
            if (!double.IsNaN(canvas.Height))
            {
                loadingCanvas.SetValue(Canvas.TopProperty, canvas.Height / 2);
            }
            
            if (!double.IsNaN(canvas.Width))
            {
                double width = canvas.Width / 2;
                
                // ActualWidth is zero before layout, so the left offset may fall half its width
                // right of center.
                if (!double.IsNaN(loadingCanvas.ActualWidth))
                {
                    width -= loadingCanvas.ActualWidth / 2;
                }

                loadingCanvas.SetValue(Canvas.LeftProperty, width);
            }
            
            canvas.Children.Add(loadingCanvas);

        }

        protected override void DrawCore(RectangleShape worldExtent)
        {
            base.DrawCore(worldExtent);

            loadingCanvas.Visibility = System.Windows.Visibility.Visible;
            // Count restarts on each draw, but handlers from previous draws stay attached, so an
            // image opened twice decrements more than once.
            tileCount = 0;
            
            Canvas canvas = (Canvas)OverlayElement;
            // Tiles are Image children nested one Canvas deep inside the overlay element; only
            // those are counted.
            foreach (var item in canvas.Children)
            {
                if (item as Canvas != null)
                {
                    foreach (var childItem in ((Canvas)item).Children)
                    {
                        if (childItem as System.Windows.Controls.Image != null)
                        {
                            tileCount++;
                            ((System.Windows.Controls.Image)childItem).ImageOpened += new EventHandler<RoutedEventArgs>(image_ImageOpened);
                        }
                    }
                }
            }
        }

        private void image_ImageOpened(object sender, RoutedEventArgs e)
        {
            tileCount--;

            // Uses <= rather than == so extra ImageOpened calls from handlers attached in earlier
            // draws cannot keep the indicator visible.
            if (tileCount <= 0)
            {
                loadingCanvas.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
    }
}
