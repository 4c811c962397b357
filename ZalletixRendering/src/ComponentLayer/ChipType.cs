namespace Zalletix.Rendering.ComponentLayer
{
	/// <summary>
	/// The kind of a tile chip, kept in TileChip.chipType; TileView draws Normal chips.
	/// </summary>
	public enum ChipType
	{
		Normal
	}
}
