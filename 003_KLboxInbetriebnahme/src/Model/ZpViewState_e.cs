/*
 * The screens of the schedule entries. Editing goes day selection, value list, single value and
 * plot; showing goes day selection and plot; copying goes source day and target days.
 */
namespace KLboxInbetriebnahme.Model
{
    public enum ZpViewState_e
    {
        ZP_VIEW_STATE_DAY_SELECTION = 0,
        ZP_VIEW_STATE_EDIT_VALUES,
        ZP_VIEW_STATE_EDIT_SINGLE_VALUE,
        ZP_VIEW_STATE_SHOW_PLOT,
        ZP_VIEW_STATE_SOURCE_DAY_SELECTION,
        ZP_VIEW_STATE_TARGET_DAY_SELECTION
    }
}
