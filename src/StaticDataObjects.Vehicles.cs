public static partial class StaticDataObjects
{
    public static readonly CarStaticData Cars = new CarStaticData();
    public static readonly MotoStaticData Moto = new MotoStaticData();
}
