namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The choice of one of the datasets the device holds.
    /// </summary>
    public class ParameterDatasetViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
