/*
 * Exposes a constant welcome greeting; its constructor and Initialize method take no action.
 */
namespace Charting
{
    class WelcomeMessage
    {
        public const string WelcomeText = "Welcome Onboard! 👋";

        public static void Initialize()
        {
        }

        public WelcomeMessage()
        {
        }
    }
}
