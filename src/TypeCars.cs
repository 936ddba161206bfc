/// <summary>
/// Vehicle categories with separate car and motorcycle subcategories, both starting with CUSTOM.
/// </summary>
public enum CategoryVehicle
{
    CAR,
    MOTORCYCLE
}

public enum CategoryCar
{
    CUSTOM,
    SPORTCARS,
    SPECIAL,
    UNIQUE,
    MILITARY
}

public enum CategoryMoto
{
    CUSTOM,
    SPORTBIKE,
    CHOPPER,
    ENDURO
}
