/*
 * Construction runs Initialize; Initialize and Shutdown both have empty bodies.
 */
namespace Charting
{
    class Lifecycle
    {
        public Lifecycle()
        {
            Initialize();
        }

        public void Initialize()
        {
        }

        public void Shutdown()
        {
        }
    }
}
