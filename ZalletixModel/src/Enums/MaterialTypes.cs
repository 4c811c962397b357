/*
 * Names the kinds of material. UnKnown comes first, so it is the default value, and Folders maps
 * every other kind to a folder.
 */
namespace Zalletix.Model.Enums
{
    public enum MaterialTypes
    {
        UnKnown,
        CharacterWalkingImage,
        FaceImage,
        CharacterBattleImage,
        MapchipImage,
        ItemImage,
        MagicImage,
        BattleBG,
        Anime,
        Image,
        SystemImage,
        Sounds,
        Scripts
    }
}
