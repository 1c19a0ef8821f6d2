/*
 * Provides a static iOS initialization method whose body performs no work when called.
 */
namespace GalriRex.iOS
{
    public static class iOSInstance
    {
        public static void InitializeIos()
        {
        }
    }
}
