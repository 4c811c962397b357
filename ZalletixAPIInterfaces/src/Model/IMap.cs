namespace Zalletix.API.Interfaces.Model
{
    /// <summary>
    /// A map of the game, handed to IEngineAPI to change the current map or location.
    /// </summary>
    public interface IMap
    {
    }
}
