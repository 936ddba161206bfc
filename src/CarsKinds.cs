/// <summary>
/// Vehicle kinds numbered by declaration order, from AlfaTown at 0 to GrandTurSport at 20, after
/// Tank at 19.
/// </summary>
public enum CarsKinds
{
    AlfaTown,
    GreenSun,
    MelonS,
    FamilyPart,
    BigJim,
    AlfaTownSport,
    Solo,
    Dominator,
    MotorX,
    EmptyName,
    Discharge,
    AmbulanceCar,
    StormRider,
    Blues,
    BankCar,
    LittleCargo,
    Police1,
    Police2,
    GrandTur,
    Tank,

    GrandTurSport
}
