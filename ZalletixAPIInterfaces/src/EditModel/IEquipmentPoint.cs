namespace Zalletix.API.Interfaces.EditModel
{
    /// <summary>
    /// A point of the body where a character equips an item.
    /// </summary>
    public interface IEquipmentPoint
    {
    }
}
