// Test stand-in for WPF's DispatcherObject (WindowsBase), which declares Application.Dispatcher.
namespace System.Windows.Threading
{
    public class DispatcherObject
    {
        public Dispatcher Dispatcher
        {
            get { return null; }
        }
    }
}
