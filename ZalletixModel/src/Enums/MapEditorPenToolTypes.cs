/*
 * Names the drawing tools the map editor offers for placing map chips.
 */
namespace Zalletix.Model.Enums
{
    public enum MapEditorPenToolTypes
    {
        Pen,
        Fill,
        Rect,
        Circle,
        Region
    }
}
