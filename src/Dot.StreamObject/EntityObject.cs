using System;
namespace Dot.StreamObject
{
    /// <summary>
    /// Base of every mapped entity. Verified is true when the object was loaded from, or saved to,
    /// the database.
    /// </summary>
    public class EntityObject
    {
        public EntityObject() { ; }
        public bool Verified { get; set; }
    }

    /// <summary>
    /// Maps a property to TABLE.COLUMN; also describes one column of a statement's select list.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string TableName { get; set; } = "";
        public string ColumnName { get; set; } = "";
        public string Name { get; set; } = "";
    }

    /// <summary>
    /// A business error: the field Name, the message code Logistic and a reference Refx.
    /// </summary>
    public class LogisticException : Exception
    {
        public LogisticException(string name, string logistic, string refx) : base(name + " " + logistic + " " + refx)
        {
            Name = name;
            Logistic = logistic;
            Refx = refx;
        }
        public string Name { get; set; }
        public string Logistic { get; set; }
        public string Refx { get; set; }
    }
}
