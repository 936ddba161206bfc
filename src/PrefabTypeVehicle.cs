/// <summary>
/// Vehicle prefab kinds: Model, Wrecked and Game. Model is 0, so it is the default.
/// </summary>
public enum PrefabTypeVehicle
{
	Model,
	Wrecked,
	Game
}
