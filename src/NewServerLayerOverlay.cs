/*
 * Extends a server layer overlay with a loading indicator that sits near the overlay's centre
 * while tile images load. Each draw counts the not-yet-opened images inside the overlay element's
 * child canvases and subscribes to their ImageOpened event. Each opened image is stored in a set
 * and lowers the count, and the indicator collapses when the count reaches zero or when a draw
 * finds nothing pending. InitializeCore adds the loading canvas to the overlay element, so
 * LoadingCanvas has to be assigned before initialization.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ThinkGeo.MapSuite.SilverlightEdition;
using ThinkGeo.MapSuite.SilverlightCore;

namespace SilverlightApplication
{
    public class NewServerLayerOverlay : ServerLayerOverlay
    {
        private Canvas loadingCanvas = new Canvas();
        private int tileCount;
        /// <summary>
        /// Kept across draws, so an image that is still present in a later draw is not waited on
        /// again.
        /// </summary>
        private HashSet<System.Windows.Controls.Image> openedImages = new HashSet<System.Windows.Controls.Image>();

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
            // The high ZIndex keeps the indicator above the tile canvases.
            loadingCanvas.SetValue(Canvas.ZIndexProperty, 9999);

            // NaN means no explicit size, so that axis is left unpositioned; for a 600-high
            // overlay, the top is 300.
            if (!double.IsNaN(canvas.Height))
            {
                loadingCanvas.SetValue(Canvas.TopProperty, canvas.Height / 2);
            }
            
            if (!double.IsNaN(canvas.Width))
            {
                // For an 800-wide overlay and a loading canvas whose ActualWidth is 400, left is
                // 400 - 200 = 200.
                double left = canvas.Width / 2;
                
                if (!double.IsNaN(loadingCanvas.ActualWidth))
                {
                    left -= loadingCanvas.ActualWidth / 2;
                }

                loadingCanvas.SetValue(Canvas.LeftProperty, left);
            }
            
            canvas.Children.Add(loadingCanvas);

        }

        protected override void DrawCore(RectangleShape worldExtent)
        {
            base.DrawCore(worldExtent);

            loadingCanvas.Visibility = System.Windows.Visibility.Visible;
            // Count restarts on each draw; images opened earlier are not counted.
            tileCount = 0;
            
            Canvas canvas = (Canvas)OverlayElement;
            foreach (var item in canvas.Children)
            {
                if (item as Canvas != null)
                {
                    foreach (var childItem in ((Canvas)item).Children)
                    {
                        if (childItem as System.Windows.Controls.Image != null && !openedImages.Contains((System.Windows.Controls.Image)childItem))
                        {
                            // The handler is removed before it is added, so an image counted on
                            // several draws keeps a single subscription.
                            tileCount++;
                            ((System.Windows.Controls.Image)childItem).ImageOpened -= new EventHandler<RoutedEventArgs>(image_ImageOpened);
                            ((System.Windows.Controls.Image)childItem).ImageOpened += new EventHandler<RoutedEventArgs>(image_ImageOpened);
                        }
                    }
                }
            }

            // If no image is pending, the indicator is hidden immediately.
            if (tileCount == 0)
            {
                loadingCanvas.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void image_ImageOpened(object sender, RoutedEventArgs e)
        {
            openedImages.Add((System.Windows.Controls.Image)sender);
            tileCount--;

            // The test uses <= because an image subscribed during an earlier draw can still fire
            // after the count was reset.
            if (tileCount <= 0)
            {
                loadingCanvas.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
    }
}
