/*
 * Base of the screen view models on MainViewModel's stack. The type of a screen chooses its
 * DataTemplate in the main window; Parameter is the entry the screen shows.
 */
using KLboxInbetriebnahme.Model;

namespace KLboxInbetriebnahme.ViewModel
{
    public abstract class ViewTypeViewModelBase : ViewModelBase
    {
        public ParameterBase Parameter { get; set; }
    }
}
