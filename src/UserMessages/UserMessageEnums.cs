/*
 * Message display contracts. IShow shows a message by its type, and IOffer shows an offer of a
 * given kind, optionally forced.
 */
using UserMessages;

namespace UserMessages
{
	public interface IShow
	{
		bool Show(TypeUserMessage TypeMessage);
	}

	public interface IOffer
	{
		ShowTypeOffer ShowType { get; }

		TypeOffer Type { get; }

		bool Show(bool force = false);
	}

	public enum TypeUserMessage
	{
		None,
		Dialog,
		Hint,
		Offer,
		TopDialog
	}
}
