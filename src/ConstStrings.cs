public class ConstStrings
{
    static public string GetInCar;
    static public string GetInMoto;
    static public string GetInVeh;

    /// <summary>
    /// Results depend on StaticData.RUL at call time; GameController.Awake calls this.
    /// </summary>
    static public void Init()
    {
        GetInCar = StaticData.RUL ? "Сядь в тачку" : "Get in the car";
        GetInVeh = StaticData.RUL ? "Сядь в траспорт" : "Get in the vehicle";
    }
}
