// What Silverlight's XAML build would generate from App.xaml: nothing to build.
namespace SilverlightApplication
{
    public partial class App
    {
        public void InitializeComponent()
        { }
    }
}
