/*
 * Holds one quotation detail line as a plain property bag. Each field under MAP_DATABASE carries
 * an AttributeMapping to a column of VQTDTLM or VARIABLE, while the fields after it hold view and
 * record state with no mapping. The controller in UID02802BUI passes instances into the model's
 * Retrieves, Default, AddNew, Update, Delete and UserDefine calls and gets one back. It reads the
 * returned DATA_STATUS_CODE and Exceptions to decide whether the view takes the result. No setter
 * validates or converts its value; each one stores what it is given.
 */
using Dot.StreamObject;
using Ixlelin.Framework.Util;
namespace Ixlelin.UserPanel
{
    public class UID02802BE : EntityObject
    {
        public UID02802BE() : base() { ; }
        #region MAP_DATABASE
        /// <summary>
        /// VQT_NO ties the line to its quotation header. The controller overwrites it from the
        /// UID02802A panel's XVQT_NO before every retrieve, and when New starts an empty line.
        /// </summary>
        private string _VQT_NO = "";
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VQT_NO")]
        public string VQT_NO 
        {
            get{ return _VQT_NO;}
            set{_VQT_NO = value;}
        }
        /// <summary>
        /// VQT_DT is the column the controller's lookup searches when no column is chosen, the one
        /// value a PICKUP event sets, and the only field PK_DATA encodes.
        /// </summary>
        private string _VQT_DT = "";
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VQT_DT")]
        public string VQT_DT 
        {
            get{ return _VQT_DT;}
            set{_VQT_DT = value;}
        }
        /// <summary>
        /// SERIAL_NO is an int starting at 0; nothing in this class assigns it, so it stays 0 until
        /// code outside this class sets it.
        /// </summary>
        private int _SERIAL_NO = 0;
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="SERIAL_NO")]
        public int SERIAL_NO 
        {
            get{ return _SERIAL_NO;}
            set{_SERIAL_NO = value;}
        }
        private bool _PRIM_VQT = false;
        
        /// <summary>
        /// Exceptions is a public field, not a property, created empty with each entity. The
        /// controller treats a returned entity with an empty list as success for Default, AddNew,
        /// Update, Delete and UserDefine, and it copies the list to the view whether it is empty or
        /// not.
        /// </summary>
        public System.Collections.Generic.List<LogisticException> Exceptions = new System.Collections.Generic.List<LogisticException>();
        [AttributeMapping(TableName="VQTDTLM", ColumnName="PRIM_VQT")]
        public bool PRIM_VQT 
        {
            get{ return _PRIM_VQT;}
            set{_PRIM_VQT = value;}
        }
        private string _VEN_CODE = "";
        
        /// <summary>
        /// VEN_CODE, VEN_NAME01, ITEM_NAME01, ITEM_NAME02 and CCY_CODE name the table VARIABLE in
        /// their mapping instead of VQTDTLM. None of them is in the controller's any-column lookup
        /// list, which names only the VQTDTLM string columns.
        /// </summary>
        [AttributeMapping(TableName="VARIABLE", ColumnName="VEN_CODE")]
        public string VEN_CODE 
        {
            get{ return _VEN_CODE;}
            set{_VEN_CODE = value;}
        }
        private string _VEN_NAME01 = "";
        
        [AttributeMapping(TableName="VARIABLE", ColumnName="VEN_NAME01")]
        public string VEN_NAME01 
        {
            get{ return _VEN_NAME01;}
            set{_VEN_NAME01 = value;}
        }
        private string _ITEM_NO = "";
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="ITEM_NO")]
        public string ITEM_NO 
        {
            get{ return _ITEM_NO;}
            set{_ITEM_NO = value;}
        }
        private string _ITEM_NAME01 = "";
        
        [AttributeMapping(TableName="VARIABLE", ColumnName="ITEM_NAME01")]
        public string ITEM_NAME01 
        {
            get{ return _ITEM_NAME01;}
            set{_ITEM_NAME01 = value;}
        }
        private string _UOM_CODE = "";
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="UOM_CODE")]
        public string UOM_CODE 
        {
            get{ return _UOM_CODE;}
            set{_UOM_CODE = value;}
        }
        private string _ITEM_NAME02 = "";
        
        [AttributeMapping(TableName="VARIABLE", ColumnName="ITEM_NAME02")]
        public string ITEM_NAME02 
        {
            get{ return _ITEM_NAME02;}
            set{_ITEM_NAME02 = value;}
        }
        private string _VEN_ITEM_NO = "";
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VEN_ITEM_NO")]
        public string VEN_ITEM_NO 
        {
            get{ return _VEN_ITEM_NO;}
            set{_VEN_ITEM_NO = value;}
        }
        private string _VEN_ITEM_NAME01 = "";
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VEN_ITEM_NAME01")]
        public string VEN_ITEM_NAME01 
        {
            get{ return _VEN_ITEM_NAME01;}
            set{_VEN_ITEM_NAME01 = value;}
        }
        /// <summary>
        /// Quantity, unit price, requested quantity, UOM_XCHG, LEAD_TM, MIN_ORD and PKG_ORD are
        /// decimals defaulting to 0. None of them is derived from another in this class, so a line
        /// total or a unit conversion is not kept here.
        /// </summary>
        private decimal _VQT_QTY = 0;
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VQT_QTY")]
        public decimal VQT_QTY 
        {
            get{ return _VQT_QTY;}
            set{_VQT_QTY = value;}
        }
        private decimal _VQT_UNIT_PRICE = 0;
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VQT_UNIT_PRICE")]
        public decimal VQT_UNIT_PRICE 
        {
            get{ return _VQT_UNIT_PRICE;}
            set{_VQT_UNIT_PRICE = value;}
        }
        private string _UOM_VQT = "";
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="UOM_VQT")]
        public string UOM_VQT 
        {
            get{ return _UOM_VQT;}
            set{_UOM_VQT = value;}
        }
        private decimal _VQT_REQ_QTY = 0;
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VQT_REQ_QTY")]
        public decimal VQT_REQ_QTY 
        {
            get{ return _VQT_REQ_QTY;}
            set{_VQT_REQ_QTY = value;}
        }
        private string _CCY_CODE = "";
        
        [AttributeMapping(TableName="VARIABLE", ColumnName="CCY_CODE")]
        public string CCY_CODE 
        {
            get{ return _CCY_CODE;}
            set{_CCY_CODE = value;}
        }
        private decimal _UOM_XCHG = 0;
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="UOM_XCHG")]
        public decimal UOM_XCHG 
        {
            get{ return _UOM_XCHG;}
            set{_UOM_XCHG = value;}
        }
        private string _VQT_DT_RMKS = "";
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="VQT_DT_RMKS")]
        public string VQT_DT_RMKS 
        {
            get{ return _VQT_DT_RMKS;}
            set{_VQT_DT_RMKS = value;}
        }
        private bool _UPDATE_VEN_ITEM = false;
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="UPDATE_VEN_ITEM")]
        public bool UPDATE_VEN_ITEM 
        {
            get{ return _UPDATE_VEN_ITEM;}
            set{_UPDATE_VEN_ITEM = value;}
        }
        private decimal _LEAD_TM = 0;
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="LEAD_TM")]
        public decimal LEAD_TM 
        {
            get{ return _LEAD_TM;}
            set{_LEAD_TM = value;}
        }
        private decimal _MIN_ORD = 0;
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="MIN_ORD")]
        public decimal MIN_ORD 
        {
            get{ return _MIN_ORD;}
            set{_MIN_ORD = value;}
        }
        private decimal _PKG_ORD = 0;
        
        [AttributeMapping(TableName="VQTDTLM", ColumnName="PKG_ORD")]
        public decimal PKG_ORD 
        {
            get{ return _PKG_ORD;}
            set{_PKG_ORD = value;}
        }
        #endregion MAP_DATABASE
        private string _DATA_ATVT_CODE = "";
        /// <summary>
        /// DATA_STATUS_CODE starts as Unproven. The controller's retrieve puts a returned entity
        /// into the view only when this reads Verified, so a result still at the default is not
        /// shown.
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        public string DATA_STATUS_CODE
        {
         get { return _DATA_STATUS_CODE; }
         set { _DATA_STATUS_CODE = value; }
        }
        public string DATA_ATVT_CODE
        {
         get { return _DATA_ATVT_CODE; }
         set { _DATA_ATVT_CODE = value; }
        }
        private string _ATVT_CODE = "";
        public string ATVT_CODE
        {
         get { return _ATVT_CODE; }
         set { _ATVT_CODE = value; }
        }
        private string _P_DATA = "";
        public string P_DATA
        {
         get { return _P_DATA; }
         set { _P_DATA = value; }
        }
        private Wxf _Wxf = new Wxf();
        public Wxf Wxf
        {
         get { return _Wxf; }
         set { _Wxf = value; }
        }
        /// <summary>
        /// PK_DATA is recomputed on every read from VQT_DT alone, by passing the text VQT_DT= plus
        /// the value to ZZGeneral.Base64Encoder. For VQT_DT 5 the text encoded is VQT_DT=5, and an
        /// empty VQT_DT gives VQT_DT= with nothing after it. Its key name matches the one the
        /// controller's PICKUP branch reads from ZZEventOpts.
        /// </summary>
        public string PK_DATA
        {
            get { return ZZGeneral.Base64Encoder("VQT_DT=" + VQT_DT); }
        }
        private string _USECURITY_CODE1 = "";
        public string USECURITY_CODE1
        {
         get { return _USECURITY_CODE1; }
         set { _USECURITY_CODE1 = value; }
        }
        private string _USECURITY_CODE2 = "";
        public string USECURITY_CODE2
        {
         get { return _USECURITY_CODE2; }
         set { _USECURITY_CODE2 = value; }
        }
        private string _USECURITY_CODE3 = "";
        public string USECURITY_CODE3
        {
         get { return _USECURITY_CODE3; }
         set { _USECURITY_CODE3 = value; }
        }
        private string _USECURITY_CODE4 = "";
        public string USECURITY_CODE4
        {
         get { return _USECURITY_CODE4; }
         set { _USECURITY_CODE4 = value; }
        }
        private string _USECURITY_CODE5 = "";
        public string USECURITY_CODE5
        {
         get { return _USECURITY_CODE5; }
         set { _USECURITY_CODE5 = value; }
        }
        private string _USECURITY_CODE6 = "";
        public string USECURITY_CODE6
        {
         get { return _USECURITY_CODE6; }
         set { _USECURITY_CODE6 = value; }
        }
        /// <summary>
        /// USECURITY_RIGHT starts at 50 while the six USECURITY_CODE strings start empty; this
        /// class reads none of them.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        public int USECURITY_RIGHT
        {
         get { return _USECURITY_RIGHT; }
         set { _USECURITY_RIGHT = value; }
        }
        /// <summary>
        /// The add and change stamps are plain strings with no format check, so dates keep whatever
        /// text form they are given.
        /// </summary>
        private string _UZADD_DATE = "";
        public string UZADD_DATE
        {
         get { return _UZADD_DATE; }
         set { _UZADD_DATE = value; }
        }
        private string _UZADD_USER = "";
        public string UZADD_USER
        {
         get { return _UZADD_USER; }
         set { _UZADD_USER = value; }
        }
        private string _UZCHG_DATE = "";
        public string UZCHG_DATE
        {
         get { return _UZCHG_DATE; }
         set { _UZCHG_DATE = value; }
        }
        private string _UZCHG_USER = "";
        public string UZCHG_USER
        {
         get { return _UZCHG_USER; }
         set { _UZCHG_USER = value; }
        }
    }
}
