// Test stand-in for WPF's System.Windows.Application (PresentationFramework), which Mono lacks:
// no application is running.
namespace System.Windows
{
    public class Application
    {
        public static Application Current
        {
            get { return null; }
        }
    }
}
