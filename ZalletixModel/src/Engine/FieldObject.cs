/*
 * Base for objects placed on a map at runtime: an entity with a Point position that starts at (0,
 * 0).
 */
using System;
using System.Drawing;

namespace Zalletix.Model.Engine
{
    [Serializable]
    public class FieldObject : BaseEntity
    {
        Point position = new Point(0, 0);

        public Point Position { get { return this.position; } set { this.position = value; } }

        public FieldObject(long id)
            : base(id)
        { }
    }
}
