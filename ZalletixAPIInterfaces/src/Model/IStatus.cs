/*
 * Holds six settable stats: maximum HP and MP, strength, defence, intellect and speed.
 */
namespace Zalletix.API.Interfaces.Model
{
    public interface IStatus
    {
        int MaxHP { get; set; }

        int MaxMP { get; set; }

        int Strength { get; set; }

        int Defence { get; set; }

        int Intellect { get; set; }

        int Speed { get; set; }
    }
}
