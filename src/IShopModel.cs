/// <summary>
/// Shop item: price, status and purchase per currency, plus a bought flag and the model.
/// </summary>
public interface IShopModel
{
	CurrencyType GetCurrency();

	Model GetModel { get; }

	bool Buy(CurrencyType Currency);

	StatusModelShop GetStatus(CurrencyType Currency);

	bool IsBought();

	int GetPrice(CurrencyType Currency);
}
