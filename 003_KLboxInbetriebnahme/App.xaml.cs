using System.Windows;

namespace KLboxInbetriebnahme
{
    /// <summary>
    /// Starts the commissioning app with its main window.
    /// </summary>
    public partial class App : Application
    {
    }
}
