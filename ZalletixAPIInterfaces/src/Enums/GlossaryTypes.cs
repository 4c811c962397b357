/*
 * Holds integer glossary keys: the six stats and a default level from 0 to 6, then name, save,
 * load and game start and end words from 10001 up.
 */
namespace Zalletix.API.Interfaces.Enums
{
    public class GlossaryTypes
    {
        public const int HP = 0;
        public const int MP = 1;
        public const int Strength = 2;
        public const int Defence = 3;
        public const int Intellect = 4;
        public const int Speed = 5;
        public const int DefaultLv = 6;

        /// <summary>
        /// The jump to 10001 keeps these keys well apart from the stat range 0 to 6.
        /// </summary>
        public const int Name = 10001;
        public const int Save = 10002;
        public const int Load = 10003;

        public const int StartGame = 10004;
        public const int EndGame = 10005;
    }
}
