/*
 * Runtime party that turns the members of an edited Party into GameCharacters at construction and
 * keeps its money and current location. AddCharacter looks the character up by editor ID in the
 * game's edited character list and adds it only when it exists, the party has fewer than five
 * members and no member has that ID. RemoveCharacter drops the first member with a matching editor
 * ID.
 */
using System;
using System.Collections.Generic;

using Zalletix.API.Interfaces.Model;
using Zalletix.Model.Casts;

namespace Zalletix.Model.Engine
{
    [Serializable]
    public class GameParty : BaseEntity, IParty
    {
        PlayingGame game;
        List<ICharacter> members;
        Location currentLocation;

        public Location CurrentLocation { get { return this.currentLocation; } set { this.currentLocation = value; } }
        public List<ICharacter> Members { get { return members; } }

        long editingPartyID = -1;
        Party editingParty;

        int money;
        public int Money { get { return money; } set { money = value; } }

        public Party EditingParty
        {
            get
            {
                return this.editingParty;
            }
            set
            {
                // A null value is ignored, so the previous party and its ID stay in place.
                if (value == null)
                    return;
                this.editingParty = value;
                this.editingPartyID = this.editingParty.ID;
            }
        }


        public GameParty(long id, PlayingGame game, Party editingParty)
            : base(id)
        {
            this.game = game;
            this.members = new List<ICharacter>();

            // Goes through the setter, so a null editingParty leaves the field null and the loop
            // below then throws NullReferenceException.
            this.EditingParty = editingParty;

            foreach (Character chara in EditingParty.Member)
            {
                this.members.Add(new GameCharacter(-1, chara));       
            }
        }

        // テキストルーチン用
        private GameParty() : base(-1)
        {
        }

        public void AddCharacter(long editorId)
        {
            Character chara = game.EditingGame.Characters.Find(
                delegate(Character c)
                {
                    return c.ID == editorId;
                }
            );

            // Caps the party at five: with five members the call returns without adding anything.
            if (chara == null || this.members.Count >= 5)
                return;

            // Rejects a character whose editor ID is already present, so each edited Character
            // appears at most once.
            if (this.members.Find(delegate(ICharacter c) { return c.EditorID == editorId; }) != null)
                return;
            
            this.members.Add(new GameCharacter(-1, chara));
        }

        public void RemoveCharacter(long editorId)
        {
            ICharacter target = this.members.Find(delegate(ICharacter c) { return c.EditorID == editorId; });
            if(target != null)
                this.members.Remove(target);
        }
    }
}
