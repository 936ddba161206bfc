/// <summary>
/// A cloth as an item of the wardrobe or a shop: its kind and the model shown for it.
/// </summary>
public class ClothModel
{
    public ClothKinds Kind;
    public int Available;
    public int Visible;

    Model model;

    public Model GetModel
    {
        get { return model; }
    }

    /// <summary>
    /// Builds the model from the clothes catalogue; Kind must be set first.
    /// </summary>
    public void Init()
    {
        ClothInfo info = StaticDataObjects.Clothes.GetInfo((int)Kind);
        model = new Model() { ID = (int)Kind, Category = info.Type, Name = info.Name };
    }
}
