/*
 * Action kinds with explicit values 0 to 8, so each stored number stays fixed.
 */
namespace ZenteVia
{
    public enum NotifyActionType
    {
        NONE = 0,
        PLAYSTORE = 1,
        REDIRECT_URL = 2,
        INTENT = 3,
        TOOL = 4,
        INAPP_URL = 5,
        INFO = 6,
        SHARE = 7,
        RESTART = 8
    }
}
