/*
 * Value type linking a rectangle on a map to a target id and a link number.
 */
using System;
using System.Drawing;

namespace Zalletix.Model.Maps
{
    [Serializable]
    public struct Maplink
    {
        public long TargetId;

        public int LinkNo;

        public int TargetType;

        public Rectangle Collision;

        /// <summary>
        /// Note the parameter order: targetType comes before linkNo, unlike the order of the
        /// fields.
        /// </summary>
        public Maplink(long targetId, int targetType, int linkNo, Rectangle collision)
        {
            TargetId = targetId;
            LinkNo = linkNo;
            TargetType = targetType;
            Collision = collision;
        }
    }
}
