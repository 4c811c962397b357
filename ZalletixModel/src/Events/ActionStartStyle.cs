namespace Zalletix.Model.Events
{
    /// <summary>
    /// Action.StartStyle の値です。イベント編集の開始条件の選択肢の順の番号です(0 は、はなす／しらべるの実行)。
    /// </summary>
    public class ActionStartStyle
    {
        //	主人公キャラがイベントに接触
        public const int TouchEvent = 1;
        //	イベントと重なったとき
        public const int Ride = 2;
    }
}
