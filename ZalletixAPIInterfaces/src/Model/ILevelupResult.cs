/*
 * Reports the status gains returned by ICharacter.LevelUp.
 */
namespace Zalletix.API.Interfaces.Model
{
    public interface ILevelupResult
    {
        IStatus UpStatus { get; }
    }
}
