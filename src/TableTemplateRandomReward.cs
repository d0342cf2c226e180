using UnityEngine;
using com.bribevex.Common;

/// <summary>
/// One weighted reward row with item, count and weight. Each imported row adds its weight to a
/// static total shared by every row.
/// </summary>
public class TableTemplateRandomReward : TableTemplateBase
{
            public int ItemId;
	public float Count;
	public int Weight;
	public static int WeightTotle;

	public TableTemplateRandomReward(int lineIndex) : base(lineIndex)
	{
	}

    /// <summary>
    /// Columns are read in order after the base ones.
    /// </summary>
    public override void MapData(ITableSerializer s)
	{
		base.MapData(s);
		s.Parse(LineIndex, ref ItemId);
		s.Parse(LineIndex, ref Count);
		s.Parse(LineIndex, ref Weight);
	}

	public override void PostImportData()
	{
		WeightTotle += Weight;
	}

}
