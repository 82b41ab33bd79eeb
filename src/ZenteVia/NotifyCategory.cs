/*
 * Sixteen categories with implicit values 0 to 15. Inserting a member shifts the numbers of every
 * member after it.
 */
namespace ZenteVia
{
    public enum NotifyCategory
    {
        CHALLENGE,
        YOUTUBE,
        PLAYSTORE,
        LEADERBOARD,
        DOWNLOAD,
        UPDATE,
        CAMPAIGN,
        CHATBOT,
        WHATSAPP,
        NEW_SCORE,
        GAME,
        SHARE,
        CONTENT,
        TEST,
        VIRTUAL_CLASS,
        OTHER
    }
}
