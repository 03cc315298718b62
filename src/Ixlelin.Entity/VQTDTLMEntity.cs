/*
 * Maps every property to the VQTDTLM column of the same name, so StreamContext reads, inserts and
 * updates a quotation line with all of them; the key columns come from SQLite's table description,
 * not from this class.
 */
using System;
using Dot.StreamObject;
namespace Ixlelin.Entity
{
    /// <summary>One quotation line (VQTDTLM, key VQT_DT).</summary>
    public class VQTDTLMEntity : EntityObject
    {
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VQT_NO")]
        public string VQT_NO { get; set; } = "";
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VQT_DT")]
        public string VQT_DT { get; set; } = "";
        /// <summary>
        /// Stored as an integer and read back through Convert.ChangeType; NULL reads as 0.
        /// </summary>
        [AttributeMapping(TableName="VQTDTLM", ColumnName="SERIAL_NO")]
        public int SERIAL_NO { get; set; }
        /// <summary>
        /// Saved as 1 or 0; NULL reads as false.
        /// </summary>
        [AttributeMapping(TableName="VQTDTLM", ColumnName="PRIM_VQT")]
        public bool PRIM_VQT { get; set; }
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ITEM_NO")]
        public string ITEM_NO { get; set; } = "";
        [AttributeMapping(TableName="VQTDTLM", ColumnName="UOM_CODE")]
        public string UOM_CODE { get; set; } = "";
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VEN_ITEM_NO")]
        public string VEN_ITEM_NO { get; set; } = "";
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VEN_ITEM_NAME01")]
        public string VEN_ITEM_NAME01 { get; set; } = "";
        /// <summary>
        /// Decimals are saved as invariant text, such as "12.50" for 12.50m, and parsed back the
        /// same way; NULL reads as 0.
        /// </summary>
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VQT_QTY")]
        public decimal VQT_QTY { get; set; }
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VQT_UNIT_PRICE")]
        public decimal VQT_UNIT_PRICE { get; set; }
        [AttributeMapping(TableName="VQTDTLM", ColumnName="UOM_VQT")]
        public string UOM_VQT { get; set; } = "";
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VQT_REQ_QTY")]
        public decimal VQT_REQ_QTY { get; set; }
        [AttributeMapping(TableName="VQTDTLM", ColumnName="UOM_XCHG")]
        public decimal UOM_XCHG { get; set; }
        /// <summary>
        /// Starts as "", so a new line's remarks are inserted as empty text, not NULL.
        /// </summary>
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VQT_DT_RMKS")]
        public string VQT_DT_RMKS { get; set; } = "";
        /// <summary>
        /// Like PRIM_VQT, saved as 1 or 0.
        /// </summary>
        [AttributeMapping(TableName="VQTDTLM", ColumnName="UPDATE_VEN_ITEM")]
        public bool UPDATE_VEN_ITEM { get; set; }
        [AttributeMapping(TableName="VQTDTLM", ColumnName="LEAD_TM")]
        public decimal LEAD_TM { get; set; }
        [AttributeMapping(TableName="VQTDTLM", ColumnName="MIN_ORD")]
        public decimal MIN_ORD { get; set; }
        [AttributeMapping(TableName="VQTDTLM", ColumnName="PKG_ORD")]
        public decimal PKG_ORD { get; set; }
        /// <summary>
        /// Saved as text with second precision; an unset date goes out as DateTime.MinValue's text,
        /// and NULL reads back as DateTime.MinValue.
        /// </summary>
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ZADD_DATE")]
        public DateTime ZADD_DATE { get; set; }
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ZADD_USER")]
        public string ZADD_USER { get; set; } = "";
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ZCHG_DATE")]
        public DateTime ZCHG_DATE { get; set; }
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ZCHG_USER")]
        public string ZCHG_USER { get; set; } = "";
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1 { get; set; } = "";
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2 { get; set; } = "";
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3 { get; set; } = "";
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4 { get; set; } = "";
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5 { get; set; } = "";
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6 { get; set; } = "";
        /// <summary>
        /// An int column like SERIAL_NO; NULL reads as 0.
        /// </summary>
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT { get; set; }
    }
}
