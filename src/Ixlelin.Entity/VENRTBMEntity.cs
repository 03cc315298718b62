/*
 * Maps a vendor's code and first name to VENRTBM; both start empty, and NULL columns load as empty
 * strings.
 */
using System;
using Dot.StreamObject;
namespace Ixlelin.Entity
{
    /// <summary>A vendor (VENRTBM, key VEN_CODE).</summary>
    public class VENRTBMEntity : EntityObject
    {
        [AttributeMapping(TableName="VENRTBM", ColumnName="VEN_CODE")]
        public string VEN_CODE { get; set; } = "";
        [AttributeMapping(TableName="VENRTBM", ColumnName="VEN_NAME01")]
        public string VEN_NAME01 { get; set; } = "";
    }
}
