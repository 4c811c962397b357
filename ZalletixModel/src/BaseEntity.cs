using System;
using System.Reflection;

namespace Zalletix.Model
{
    /// <summary>
    /// ゲームを構成する全てのエンティティの基底クラスです。
    /// IDと名前を持ち、複製(Clone)と値の写し(Assign)ができます。
    /// </summary>
    [Serializable]
    public class BaseEntity
    {
        private long id;
        private string name = "";

        public long ID { get { return this.id; } }
        public string Name { get { return this.name; } set { this.name = value; } }

        public BaseEntity(long id)
        {
            this.id = id;
        }

        /// <summary>
        /// A shallow copy of the runtime type: lists and other objects are shared with this one.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Copies the value of every field of the given entity into this one, list references
        /// included. The entity must be of this entity's type or derived from it.
        /// </summary>
        public virtual void Assign(BaseEntity entity)
        {
            for (Type type = this.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(this, field.GetValue(entity));
                }
            }
        }

        /// <summary>
        /// Clamps value into min..max.
        /// </summary>
        protected int BoundaryChecker(int value, int max, int min)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;
            return value;
        }

        public override string ToString()
        {
            return this.name;
        }
    }
}
