/// <summary>
/// How an offer is shown: Ad at 0 or Review at 1.
/// </summary>
public enum ShowTypeOffer
{
	Ad,
	Review
}
