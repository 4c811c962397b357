namespace Zalletix.API.Interfaces.Model
{
    /// <summary>
    /// The condition a character is in.
    /// </summary>
    public interface ICondition
    {
    }
}
