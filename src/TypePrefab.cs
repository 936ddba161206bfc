/// <summary>
/// Prefab kinds Game, Model and Info. Model is 1 here but 0 in PrefabTypeVehicle.
/// </summary>
public enum TypePrefab
{
	Game,
	Model,
	Info
}
