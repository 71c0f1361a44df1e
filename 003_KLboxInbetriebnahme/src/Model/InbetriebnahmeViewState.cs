/*
 * The pages of the commissioning completion, in the order OK steps through them: the start page,
 * the project, the installer and the last page that writes the protocol.
 */
namespace KLboxInbetriebnahme.Model
{
    public enum InbetriebnahmeViewState
    {
        InbetriebnahmeViewState_Auswahl,
        InbetriebnahmeViewState_Projekt,
        InbetriebnahmeViewState_Installateur,
        InbetriebnahmeViewState_Ende
    }
}
