namespace Zalletix.Model.Enums
{
    public enum MapchipTypes
    {
        //	通常
        Normal,
        //	海
        Sea,
        //	使用上陸不能
        LandingFailure,
        //	使用上侵入不能
        InvasionFailure,
        //	森林
        Forest,
        //	高山
        Mountain
    }
}
