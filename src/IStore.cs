/// <summary>
/// Store of one shop type that returns shop models by category, id and extra id.
/// </summary>
public interface IStore
{
	string StatusMessage(StatusModelShop status);

	IShopModel GetShopModel(int category, int id, int add_ID);

	ShopType Type { get; }
}
