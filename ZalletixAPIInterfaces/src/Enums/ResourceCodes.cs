/*
 * Defines string codes, each value spelled exactly like its constant's name, grouped as general
 * words, error and refusal codes, and target kinds for party members, enemies or all.
 */
namespace Zalletix.API.Interfaces.Enums
{
    public class ResourceCodes
    {
        public const string Zalletix = "Zalletix";
        public const string UnknownCause = "UnknownCause";

        public const string Lv = "Lv";

        public const string CannotParseInt = "CannotParseInt";
        public const string NoSelectedMaterial = "NoSelectedMaterial";
        public const string NotSelectedOrderCommand = "NotSelectedOrderCommand";

        /// <summary>
        /// Member and enemy target codes each come in single, all and random variants, with
        /// TargetAll standing apart from both groups.
        /// </summary>
        public const string TargetSingleMember = "TargetSingleMember";
        public const string TargetAllMembers = "TargetAllMembers";
        public const string TargetRandomMember = "TargetRandomMember";

        public const string TargetSingleEnemy = "TargetSingleEnemy";
        public const string TargetAllEnemies = "TargetAllEnemies";
        public const string TargetRandomEnemy = "TargetRandomEnemy";

        public const string TargetAll = "TargetAll";

        public const string CannotRemovePartyCharacter = "CannotRemovePartyCharacter";
    }
}
