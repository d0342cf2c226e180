/*
 * One table row mapping a hero to a count, draw weight, chip cap and Y position. Each imported row
 * adds its weight to a total shared by all rows.
 */
using UnityEngine;
using com.bribevex.Common;

public class TableTemplateDianJiang : TableTemplateBase
{
            public int HeroId;
	public int Count;
	public int Weight;
	public static int WeightTotle;
	public int MaxChipsNum;
	public int PosY;

	public TableTemplateDianJiang(int lineIndex) : base(lineIndex)
	{
	}

    /// <summary>
    /// Columns are read in a fixed order after the base columns. This order must match the table
    /// layout.
    /// </summary>
    public override void MapData(ITableSerializer s)
	{
		base.MapData(s);
		s.Parse(LineIndex, ref HeroId);
		s.Parse(LineIndex, ref Count);
		s.Parse(LineIndex, ref Weight);
		s.Parse(LineIndex, ref MaxChipsNum);
		s.Parse(LineIndex, ref PosY);
	}

	public override void PostImportData()
	{
		// The total is static, so rows weighted 10 and 30 leave WeightTotle at 40.
		WeightTotle += Weight;
	}

}
