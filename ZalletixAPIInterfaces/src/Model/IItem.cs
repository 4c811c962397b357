namespace Zalletix.API.Interfaces.Model
{
    /// <summary>
    /// An item a character can carry and equip.
    /// </summary>
    public interface IItem
    {
    }
}
