/*
 * Models a character with editor ID, level, HP, MP, experience, a face image and four status sets,
 * plus curing, damage, attack, levelling and equipment actions.
 */
using System.Collections.Generic;
using Zalletix.API.Interfaces.EditModel;

namespace Zalletix.API.Interfaces.Model
{
    public interface ICharacter
    {
        long EditorID { get; }

        string Name { get; set; }

        string Profile { get; }

        int LV { get; }

        int HP { get; set; }

        int MP { get; set; }

        int Experience { get; set; }

        string FaceImage { get; }

        IStatus Status { get; }

        IStatus CurrentStatus { get; }

        IStatus UpStatus { get; }

        IStatus EffectStatus { get; }

        ICondition Condition { get; }

        void CompleteCure();

        /// <summary>
        /// CalculateDamage takes the attacker, while Attack takes the target, so the two are called
        /// from opposite sides.
        /// </summary>
        int CalculateDamage(ICharacter attacker);

        int Attack(ICharacter target);

        /// <summary>
        /// LevelUp takes a level number and returns the gains through its ILevelupResult.
        /// </summary>
        ILevelupResult LevelUp(int lv);

        List<IItem> GetEquippedItem();
        bool EquipItem(IItem item, IEquipmentPoint point);
    }
}
