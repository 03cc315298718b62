/*
 * Maps four string properties to the PARTBLM columns of the same names; each starts as "", so a
 * new item is inserted with empty text rather than NULL, and NULL columns read back as "".
 */
using System;
using Dot.StreamObject;
namespace Ixlelin.Entity
{
    /// <summary>An item (PARTBLM, key ITEM_NO).</summary>
    public class PARTBLMEntity : EntityObject
    {
        [AttributeMapping(TableName="PARTBLM", ColumnName="ITEM_NO")]
        public string ITEM_NO { get; set; } = "";
        [AttributeMapping(TableName="PARTBLM", ColumnName="ITEM_NAME01")]
        public string ITEM_NAME01 { get; set; } = "";
        [AttributeMapping(TableName="PARTBLM", ColumnName="ITEM_NAME02")]
        public string ITEM_NAME02 { get; set; } = "";
        [AttributeMapping(TableName="PARTBLM", ColumnName="UOM_CODE")]
        public string UOM_CODE { get; set; } = "";
    }
}
