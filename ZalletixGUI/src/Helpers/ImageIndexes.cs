/*
 * Fixed integer indexes keyed by entity kind; the numbers are not consecutive, and there is no
 * constant for 6 or for 9 through 13.
 */
namespace Zalletix.GUI.Helpers
{
	public class ImageIndexes
	{
        public const int Character = 1;
        public const int Item = 2;
        public const int Magic = 3;
        public const int Monster = 4;
        public const int Map = 5;
        public const int EquipmentPoint = 7;
        public const int EquipLearn = 8;
        public const int Order = 14;
        public const int Material = 15;
	}
}
