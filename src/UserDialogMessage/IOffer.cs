/*
 * Contract for an offer shown on request, optionally forced.
 */
namespace UserDialogMessage
{
    public interface IOffer
    {
        ShowTypeOffer ShowType { get; }
        TypeOffer Type { get; }
        bool Show(bool force = false);
    }
}
