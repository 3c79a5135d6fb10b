// Stand-in for the map control library and its server-side tile renderer; tiles come back blank.
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using ThinkGeo.MapSuite.SilverlightCore;

namespace ThinkGeo.MapSuite.SilverlightCore
{
    public enum GeographyUnit
    {
        DecimalDegree
    }

    public class RectangleShape
    {
        /// <summary>
        /// The coordinates are ignored in this stub; the library's RectangleShape keeps them as its
        /// corners.
        /// </summary>
        public RectangleShape(double minX, double maxY, double maxX, double minY)
        { }
    }
}

namespace ThinkGeo.MapSuite.SilverlightEdition
{
    public class Map : Canvas
    {
        public GeographyUnit MapUnit { get; set; }
        public Collection<ServerLayerOverlay> Overlays { get; } = new();

        public RectangleShape CurrentExtent
        {
            set
            {
                foreach (ServerLayerOverlay overlay in Overlays)
                {
                    if (overlay.OverlayElement.Parent == null)
                    {
                        Children.Add(overlay.OverlayElement);
                        if (ActualWidth > 0 && ActualHeight > 0)
                        {
                            overlay.OverlayElement.Width = ActualWidth;
                            overlay.OverlayElement.Height = ActualHeight;
                        }
                        overlay.InitializeCore();
                    }
                    overlay.DrawCore(value);
                }
            }
        }
    }

    public class ServerLayerOverlay
    {
        private string id;
        private string connectorId;
        private Canvas tileCanvas = new();

        public ServerLayerOverlay()
        { }

        public ServerLayerOverlay(string id, string connectorId)
        {
            this.id = id;
            this.connectorId = connectorId;
        }

        public Canvas OverlayElement { get; } = new();
        public bool IsStretchEffectDisabled { get; set; }

        protected internal virtual void InitializeCore()
        {
            OverlayElement.Children.Add(tileCanvas);
        }

        protected internal virtual void DrawCore(RectangleShape worldExtent)
        {
            tileCanvas.Children.Clear();
            for (int row = 0; row * 256 < OverlayElement.ActualHeight; row++)
            {
                for (int column = 0; column * 256 < OverlayElement.ActualWidth; column++)
                {
                    Image tile = new Image { Width = 256, Height = 256 };
                    tile.SetValue(Canvas.LeftProperty, column * 256.0);
                    tile.SetValue(Canvas.TopProperty, row * 256.0);
                    tile.Source = new Uri(connectorId + "/" + id + "/" + column + "/" + row, UriKind.Relative);
                    tileCanvas.Children.Add(tile);
                }
            }
        }
    }
}
