/*
 * Two category kinds: Map and Settings.
 */
namespace Galvitix
{
    public enum CategoryType
    {
        Map,
        Settings
    }
}
