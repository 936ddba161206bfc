namespace PrilaVan
{
    /// <summary>
    /// What a mission reports to a waypoint's Check; each waypoint kind reads its own data type.
    /// </summary>
    public interface IData
    {
    }
}
