namespace Advertising
{
    public static partial class AdCernel
    {
        public static void SetDefault()
        {
            ResetState();
        }

        static partial void ResetState();
    }
}
