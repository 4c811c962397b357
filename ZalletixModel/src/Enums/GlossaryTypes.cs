/*
 * Numbers the terms a game can rename. Character stats and the initial level use 0 to 6, while
 * user interface labels start at 10001, which keeps the two groups apart.
 */
namespace Zalletix.Model.Enums
{
    public class GlossaryTypes
    {
        //	HP
        public const int HP = 0;
        //	MP
        public const int MP = 1;
        //	strength
        public const int Strength = 2;
        //	防御力
        public const int Defence = 3;
        //	知力
        public const int Intellect = 4;
        //	素早さ
        public const int Speed = 5;
        //	初期レベル
        public const int DefaultLv = 6;


        //	ユーザーインターフェース項目
        //	名前
        public const int Name = 10001;

        //	セーブ
        public const int Save = 10002;
        //	ロード
        public const int Load = 10003;

        //	ゲームを始める
        public const int StartGame = 10004;

        //	ゲームを終える
        public const int EndGame = 10005;

    }
}
