/*
 * Holds game state: its name, current scenario and scene, parties with a settable current party,
 * all characters and the available switch names.
 */
using System.Collections.Generic;

namespace Zalletix.API.Interfaces.Model
{
    public interface IGame
    {
        string Name { get; }
        string ScenarioName { get; set; }
        string SceneName { get; set; }

        List<IParty> Parties { get; }
        IParty CurrentParty { get; set; }

        List<ICharacter> Characters { get; }

        List<string> AvaiableSwitches { get; }
    }
}
