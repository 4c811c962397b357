/*
 * Holds a party's member list and adds or removes characters by editor ID.
 */
using System.Collections.Generic;

namespace Zalletix.API.Interfaces.Model
{
	public interface IParty
	{
		List<ICharacter> Members { get; }

        void AddCharacter(long editorId);
        void RemoveCharacter(long editorId);
	}
}
