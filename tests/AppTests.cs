using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using SilverlightApplication;
using ThinkGeo.MapSuite.SilverlightCore;
using ThinkGeo.MapSuite.SilverlightEdition;
using Xunit;

// The stand-ins' state is static: keep all tests in this class.
public class AppTests
{
    private static NewServerLayerOverlay Start(double width, double height)
    {
        App app = new App();
        app.Start(width, height);
        Deployment.Current.Dispatcher.Run();
        Grid grid = Assert.IsType<Grid>(Assert.IsType<MainPage>(app.RootVisual).Content);
        Map map = Assert.IsType<Map>(Assert.Single(grid.Children));
        Assert.Equal(GeographyUnit.DecimalDegree, map.MapUnit);
        return Assert.IsType<NewServerLayerOverlay>(Assert.Single(map.Overlays));
    }

    [Fact]
    public void StartShowsTheIndicatorCentredUntilEveryTileOpens()
    {
        NewServerLayerOverlay overlay = Start(800, 600);
        Canvas loading = overlay.LoadingCanvas;
        Assert.Equal(Visibility.Visible, loading.Visibility);
        Assert.Equal(200.0, loading.GetValue(Canvas.LeftProperty));
        Assert.Equal(300.0, loading.GetValue(Canvas.TopProperty));
        Assert.Equal(9999, loading.GetValue(Canvas.ZIndexProperty));
        // This pass runs the ImageOpened callbacks queued when the tiles' sources were set, after
        // which the indicator must be collapsed.
        Deployment.Current.Dispatcher.Run();
        Assert.Equal(Visibility.Collapsed, loading.Visibility);
    }

    [Fact]
    public void StartWithoutAnAreaLeavesTheIndicatorUnpositionedAndHidden()
    {
        // With a 0x0 area the overlay draws no tiles, because the loops need row*256 < 0, so the
        // indicator is never positioned and stays collapsed.
        Canvas loading = Start(0, 0).LoadingCanvas;
        Assert.Equal(Visibility.Collapsed, loading.Visibility);
        Assert.Null(loading.GetValue(Canvas.LeftProperty));
        Assert.Null(loading.GetValue(Canvas.TopProperty));
    }

    [Fact]
    public void OverlayMadeWithoutArgumentsInitializes()
    {
        Map map = new Map();
        map.Overlays.Add(new NewServerLayerOverlay());
        // The test passes if nothing throws: an overlay made without arguments must still
        // initialize and draw.
        map.CurrentExtent = new RectangleShape(-180, 90, 180, -90);
    }

    [Fact]
    public void UnhandledErrorIsReportedToThePage()
    {
        new App();
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Deployment.Current.Dispatcher.BeginInvoke(delegate { throw new Exception("say \"no\"\r\nagain"); });
        Deployment.Current.Dispatcher.Run();
        Deployment.Current.Dispatcher.Run();
        // The expected text shows the double quotes turned into single quotes and the CR LF pair
        // into an escaped \n, inside a JavaScript error passed to Eval, which the stub prints.
        Assert.Contains("throw new Error(\"Unhandled Error in Silverlight Application say 'no'\\nagain", output.ToString());
    }
}
