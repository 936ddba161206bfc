/// <summary>
/// What a shop or the wardrobe shows of an item: its category and id, name and price.
/// </summary>
public class Model
{
    public int Category;
    public int ID;
    public int AddID;
    public string Name;
    public int Price;
    public CurrencyType Currency;
    public int Available = 1;
}
