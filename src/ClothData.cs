/*
 * Clothing data that keeps its items and maximum stats but shows no stats: ViewStats returns an
 * empty array.
 */
using UnityEngine;

/// <summary>
/// Информация об одежде
/// </summary>
public class ClothData : TemplateData<ClothInfo>
{
    public ClothData(int id, ClothInfo maxStats, ClothInfo[] items) : base(id, maxStats, items) { }
    public override Stats[] ViewStats(ClothInfo info)
    {
        return new Stats[0];
    }
}
