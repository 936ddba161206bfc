/*
 * SetDefault is a public entry point that only calls ResetAds of the same partial class.
 */
namespace Advertising
{
    public static partial class AdCernel
    {
        public static void SetDefault()
        {
            ResetAds();
        }
    }
}
