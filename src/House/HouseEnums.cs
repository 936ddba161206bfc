/*
 * House item categories and contracts. An element returns models by category, id and extra id, and
 * each model reports its status and selection.
 */
namespace House
{
	public enum HouseElementType
	{
		Weapons,
		Clothes,
		Vehicles,
		/// <summary>
		/// LAST is 3, which equals the number of real categories declared before it.
		/// </summary>
		LAST
	}

	public interface IHouseElement
	{
		string Name { get; }

		bool IsAvailable { get; }

		string StatusMessage(StatusModelHouse status);

		IHouseModel GetHouseModel(int category, int id, int add_ID);

		HouseElementType GetHouseType();
	}

	public interface IHouseModel
	{
		Model GetModel { get; }

		bool Select(bool state);

		bool CanSelect(bool state);

		StatusModelHouse GetStatus();

		bool IsUsed();
	}
}
