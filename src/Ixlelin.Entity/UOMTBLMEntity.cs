using System;
using Dot.StreamObject;
namespace Ixlelin.Entity
{
    /// <summary>A unit of measure (UOMTBLM, key UOM_CODE).</summary>
    public class UOMTBLMEntity : EntityObject
    {
        [AttributeMapping(TableName="UOMTBLM", ColumnName="UOM_CODE")]
        public string UOM_CODE { get; set; } = "";
    }
}
