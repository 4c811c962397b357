
/*
 * Names the modes the map editor can switch between while editing.
 */
namespace Zalletix.Model.Enums
{
    public enum MapEditModeTypes
    {
        Map,
        Event,
        Link,
        Collision,
        Ride,
        Encount
    }
}
