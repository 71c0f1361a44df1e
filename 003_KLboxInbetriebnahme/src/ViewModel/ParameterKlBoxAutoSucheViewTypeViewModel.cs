namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The automatic search for wireless sensors.
    /// </summary>
    public class ParameterKlBoxAutoSucheViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
