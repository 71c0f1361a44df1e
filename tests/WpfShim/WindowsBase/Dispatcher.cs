// Test stand-in for WPF's System.Windows.Threading.Dispatcher (WindowsBase): the one member the
// app calls.
namespace System.Windows.Threading
{
    public class Dispatcher
    {
        public TResult Invoke<TResult>(Func<TResult> callback)
        {
            return callback();
        }
    }
}
