/*
 * Handler of the IpPicker's SelectedIpChanged routed event.
 */
namespace KLboxInbetriebnahme.Steuerelemente.Picker
{
    public delegate void IpSelectedChangedEventHandler(object sender, IpSelectedChangedRoutedEventArgs e);
}
