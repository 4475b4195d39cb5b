/*
 * Numbers the dialog actions; 0 to 2 are consecutive, while DIALOG_UPDATE_DISPLAY stands apart at
 * 100.
 */
namespace TelvaRia.Net
{
    enum IDEA_INFO_DIALOG_ACTIONS : int
    {
        CONFIG_DIALOG_OK = 0,
        CONFIG_DIALOG_CANCEL = 1,
        CONFIG_DIALOG_APPLY = 2,
        DIALOG_UPDATE_DISPLAY = 100,
    }
}
