/*
 * Maps a quotation header's number, vendor code and currency code to VQTHDTM columns; all three
 * start empty, and NULL columns load as empty text.
 */
using System;
using Dot.StreamObject;
namespace Ixlelin.Entity
{
    /// <summary>A quotation header (VQTHDTM, key VQT_NO).</summary>
    public class VQTHDTMEntity : EntityObject
    {
        [AttributeMapping(TableName="VQTHDTM", ColumnName="VQT_NO")]
        public string VQT_NO { get; set; } = "";
        [AttributeMapping(TableName="VQTHDTM", ColumnName="VEN_CODE")]
        public string VEN_CODE { get; set; } = "";
        [AttributeMapping(TableName="VQTHDTM", ColumnName="CCY_CODE")]
        public string CCY_CODE { get; set; } = "";
    }
}
