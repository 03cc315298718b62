/*
 * Handles one record type, VQTDTLM rows keyed by VQT_DT and linked by VQT_NO to a VQTHDTM row, for
 * the UID02802B screen: it checks, defaults, searches, steps through, inserts, updates and deletes
 * those rows. Each public operation takes and returns the same UID02802BE instance, reports
 * problems by adding LogisticException entries to its Exceptions list instead of throwing, and
 * copies names and codes from VQTHDTM, VENRTBM and PARTBLM lookups onto it. Initialize must run
 * before any other method, because it hands the inherited Trans, ZZLiveBlock and ZZLOGON_ID to the
 * helper objects. The helpers and the objRetrieveEntity/objCondition/objEntityContainer fields are
 * shared by every method and overwritten by each lookup, so nothing in them survives from one call
 * to the next. AddNew and Update call Verify before they write anything and stop when it reports
 * errors.
 */
using System;
using System.Collections.Generic;
 
using Ixlelin.Framework.Business;
using Ixlelin.Entity;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Business object for the UID02802B screen. Trans, ZZLiveBlock and ZZLOGON_ID are not declared
	/// in this class, so they come from BLogic and must be set before Initialize copies them onto
	/// the helpers.
	/// </summary>
	public class UID02802BM : BLogic
	{
		/// <summary>
		/// Used only as the tag passed to every ZZTrace.Debug call in this class.
		/// </summary>
		private const string ZFILE_NAME = "UID02802BM";
		private const string IXLELIN_EDITION = "MIN";
		
		/// <summary>
		/// Supplies the per-field values used by Default. Its UID_CODE is set in the constructor so
		/// that its lookups are made for this screen.
		/// </summary>
		private Ixlelin.Framework.ZZDefault            objDefault = new Ixlelin.Framework.ZZDefault();
		/// <summary>
		/// Scratch query object shared by every lookup. Each lookup replaces it with a new
		/// CriteriaRetrieve before use, so no caller should rely on its contents after a method
		/// returns.
		/// </summary>
		private CriteriaRetrieve      			objRetrieveEntity;
		/// <summary>
		/// Holds the rows returned by the most recent lookup. Only element 0 is ever read, because
		/// every lookup sets Top = 1.
		/// </summary>
		private List<EntityObject>    			objEntityContainer;
		/// <summary>
		/// Condition attached to the current objRetrieveEntity. Retrieves builds its main query
		/// through it and later reassigns it for the follow-up lookups, so the main query has to
		/// run before those lookups start.
		/// </summary>
		private Condition             			objCondition;
		
		/// <summary>
		/// Adds row-level permission restrictions to conditions. Its TABLE_NAME is switched before
		/// each AccessCondition call, so the restriction that applies always matches the table
		/// named last. Any new lookup must set TABLE_NAME first.
		/// </summary>
		private Ixlelin.Framework.ZZDataPermission _DataPermission = new Ixlelin.Framework.ZZDataPermission();
		/// <summary>
		/// Checks whether ZZLOGON_ID may perform an action on UID02802B. Search and Retrieves check
		/// ACCESS, and AddNew, Update and Delete check ADDNEW, UPDATE and DELETE.
		/// </summary>
		private Ixlelin.Framework.ZZDocsPermission _DocsPermission = new Ixlelin.Framework.ZZDocsPermission();
		/// <summary>
		/// Read only in Retrieves, for the ZZOrderByAsc switch that sets the sort direction of
		/// record navigation.
		/// </summary>
		private Ixlelin.Framework.ZZSetting        _Setting = new Ixlelin.Framework.ZZSetting();
        /// <summary>
        /// Turns the audit DateTime columns (ZADD_DATE, ZCHG_DATE) into the UZADD_DATE/UZCHG_DATE
        /// strings sent back to the caller.
        /// </summary>
        private Ixlelin.Framework.Util.XConvert    _Convert = new Ixlelin.Framework.Util.XConvert();

		/// <summary>
		/// Only the screen code is set here. The other helpers are wired in Initialize, which has
		/// to run before any other method.
		/// </summary>
		public UID02802BM()
		{
			objDefault.UID_CODE = "UID02802B";
		}
		
		/// <summary>
		/// Copies the inherited transaction, live block and logon id onto the helpers, because each
		/// helper uses them when it queries or checks rights. It also runs DataAccessRight once for
		/// VQTDTLM. Calling any other method before this leaves the helpers without a transaction.
		/// </summary>
		public void Initialize()
		{
			objDefault.ZZLiveBlock = ZZLiveBlock;
		    objDefault.Trans = Trans;
		    objDefault.ZZLOGON_ID = ZZLOGON_ID;
		    
            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;
			
			_DataPermission.ZZLiveBlock = ZZLiveBlock;
			_DataPermission.Trans = Trans;
		    // VQTDTLM is the table this class reads and writes. TABLE_NAME starts out pointing at
		    // it, but later lookups move it to other tables.
		    _DataPermission.TABLE_NAME = "VQTDTLM";
			_DataPermission.ZZLOGON_ID = ZZLOGON_ID;
			// Loads the access rights for VQTDTLM. AddNew and Update call it again after resetting
			// TABLE_NAME, because lookups in between change the table.
			_DataPermission.DataAccessRight();
			
			_DocsPermission.ZZLiveBlock = ZZLiveBlock;
		    _DocsPermission.Trans = Trans;
		    
		    _Setting.ZZLOGON_ID = ZZLOGON_ID;
		    _Setting.Trans = Trans;
		}
		
        #region Verify		
		/// <summary>
		/// Checks one entity in place. VQT_DT is trimmed, so it must not be null here. A missing
		/// ITEM_NO, VQT_QTY or VQT_UNIT_PRICE adds a DataMiss exception. Each code that is filled
		/// in is then looked up, and the stored value replaces the input. A code whose row is
		/// absent, not Verified or hidden by data permissions adds DataNotFd with the code as
		/// detail. Errors accumulate: every check runs even after the first failure, so the caller
		/// sees all of them at once.
		/// </summary>
		public UID02802BE Verify(UID02802BE _Entity)
		{
            _Entity.VQT_DT = _Entity.VQT_DT.Trim();
            if (Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.VQT_QTY))
            {
                _Entity.Exceptions.Add(new LogisticException("VQT_QTY", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.VQT_UNIT_PRICE))
            {
                _Entity.Exceptions.Add(new LogisticException("VQT_UNIT_PRICE", "DataMiss", ""));
            }
            // VQT_NO is optional. When it is given it must match a VQTHDTM row. Example: with
            // VQT_NO "H1" and no visible row, Exceptions gains ("VQT_NO", "DataNotFd", "H1") and
            // checking continues.
            if (!Util.IsNullOrEmpty(_Entity.VQT_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.VQTHDTMEntity));
                // Only existence matters here, so one row is enough.
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VQT_NO", _Entity.VQT_NO);
                // TABLE_NAME must name VQTHDTM before AccessCondition, or the permission filter
                // would be built for whatever table the previous lookup used.
                _DataPermission.TABLE_NAME = "VQTHDTM";
                // The permission filter is added to the same condition as the key match, so a row
                // the user may not see is treated exactly like a missing row.
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("VQT_NO", "DataNotFd", _Entity.VQT_NO));
                }
                else
                {
                    Ixlelin.Entity.VQTHDTMEntity objDataEntity = (Ixlelin.Entity.VQTHDTMEntity)objEntityContainer[0];
                    // A returned row still counts only when its Verified flag is set. In that case
                    // the stored VQT_NO is written back over the input.
                    if (objDataEntity.Verified)
                    {
                        _Entity.VQT_NO = objDataEntity.VQT_NO;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("VQT_NO", "DataNotFd", _Entity.VQT_NO));
                    }
                }
            }
			
            // VEN_CODE is optional and is checked against VENRTBM with the same find-or-DataNotFd
            // pattern.
            if (!Util.IsNullOrEmpty(_Entity.VEN_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.VENRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                _DataPermission.TABLE_NAME = "VENRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataNotFd", _Entity.VEN_CODE));
                }
                else
                {
                    Ixlelin.Entity.VENRTBMEntity objDataEntity = (Ixlelin.Entity.VENRTBMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        _Entity.VEN_CODE = objDataEntity.VEN_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataNotFd", _Entity.VEN_CODE));
                    }
                }
            }
            // ITEM_NO is required above, so by this point it has either already produced DataMiss
            // or is checked here against PARTBLM.
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                }
                else
                {
                    Ixlelin.Entity.PARTBLMEntity objDataEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        _Entity.ITEM_NO = objDataEntity.ITEM_NO;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                    }
                }
            }
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                }
                else
                {
                    Ixlelin.Entity.PARTBLMEntity objDataEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        _Entity.ITEM_NO = objDataEntity.ITEM_NO;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                    }
                }
            }
            // UOM_CODE is checked against UOMTBLM by its own column name.
            if (!Util.IsNullOrEmpty(_Entity.UOM_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.UOMTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("UOM_CODE", _Entity.UOM_CODE);
                _DataPermission.TABLE_NAME = "UOMTBLM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataNotFd", _Entity.UOM_CODE));
                }
                else
                {
                    Ixlelin.Entity.UOMTBLMEntity objDataEntity = (Ixlelin.Entity.UOMTBLMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        _Entity.UOM_CODE = objDataEntity.UOM_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataNotFd", _Entity.UOM_CODE));
                    }
                }
            }
            // UOM_VQT is checked against the same UOMTBLM table, but matched on the UOM_CODE
            // column. The exception is keyed "UOM_VQT" so that the field in error can be told
            // apart from UOM_CODE.
            if (!Util.IsNullOrEmpty(_Entity.UOM_VQT))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.UOMTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("UOM_CODE", _Entity.UOM_VQT);
                _DataPermission.TABLE_NAME = "UOMTBLM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("UOM_VQT", "DataNotFd", _Entity.UOM_VQT));
                }
                else
                {
                    Ixlelin.Entity.UOMTBLMEntity objDataEntity = (Ixlelin.Entity.UOMTBLMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        // The stored UOM_CODE of the matched row becomes the entity's UOM_VQT.
                        _Entity.UOM_VQT = objDataEntity.UOM_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("UOM_VQT", "DataNotFd", _Entity.UOM_VQT));
                    }
                }
            }
 
		    // Returns the same instance it was given. Callers test Exceptions.Count to decide
		    // whether to go on.
		    return _Entity;
		}
		
		/// <summary>
		/// Runs the single-entity Verify on each element in order and collects the same instances
		/// into a new list. An empty input gives an empty list, and a null list throws when foreach
		/// starts.
		/// </summary>
		public List<UID02802BE> Verify(List<UID02802BE> _Entitys)
		{
		    List<UID02802BE> objEntitys = new List<UID02802BE>();
		    foreach (UID02802BE item in _Entitys)
		    {
		        objEntitys.Add(Verify(item));
		    }
		    return objEntitys;
		}
        #endregion
        	
        #region Default		
		/// <summary>
		/// Fills one entity for a new-record form. First, each field is passed with its current
		/// value to objDefault.getDefault, which decides the replacement. Then the VQTHDTM, VENRTBM
		/// and PARTBLM rows, when found and Verified, overwrite related fields. Unlike Verify, a
		/// missing or unverified row is ignored silently and no exception is added.
		/// </summary>
		public UID02802BE Default(UID02802BE _Entity)
		{
        // The field name tells objDefault which default to apply. The current value is passed so
        // that objDefault can weigh it in that decision.
        _Entity.VQT_DT = objDefault.getDefault("VQT_DT", _Entity.VQT_DT);
        _Entity.SERIAL_NO = objDefault.getDefault("SERIAL_NO", _Entity.SERIAL_NO);
        _Entity.PRIM_VQT = objDefault.getDefault("PRIM_VQT", _Entity.PRIM_VQT);
        _Entity.VEN_CODE = objDefault.getDefault("VEN_CODE", _Entity.VEN_CODE);
        _Entity.VEN_NAME01 = objDefault.getDefault("VEN_NAME01", _Entity.VEN_NAME01);
        _Entity.ITEM_NO = objDefault.getDefault("ITEM_NO", _Entity.ITEM_NO);
        _Entity.ITEM_NAME01 = objDefault.getDefault("ITEM_NAME01", _Entity.ITEM_NAME01);
        _Entity.UOM_CODE = objDefault.getDefault("UOM_CODE", _Entity.UOM_CODE);
        _Entity.ITEM_NAME02 = objDefault.getDefault("ITEM_NAME02", _Entity.ITEM_NAME02);
        _Entity.VEN_ITEM_NO = objDefault.getDefault("VEN_ITEM_NO", _Entity.VEN_ITEM_NO);
        _Entity.VEN_ITEM_NAME01 = objDefault.getDefault("VEN_ITEM_NAME01", _Entity.VEN_ITEM_NAME01);
        _Entity.VQT_QTY = objDefault.getDefault("VQT_QTY", _Entity.VQT_QTY);
        _Entity.VQT_UNIT_PRICE = objDefault.getDefault("VQT_UNIT_PRICE", _Entity.VQT_UNIT_PRICE);
        _Entity.UOM_VQT = objDefault.getDefault("UOM_VQT", _Entity.UOM_VQT);
        _Entity.VQT_REQ_QTY = objDefault.getDefault("VQT_REQ_QTY", _Entity.VQT_REQ_QTY);
        _Entity.CCY_CODE = objDefault.getDefault("CCY_CODE", _Entity.CCY_CODE);
        _Entity.UOM_XCHG = objDefault.getDefault("UOM_XCHG", _Entity.UOM_XCHG);
        _Entity.VQT_DT_RMKS = objDefault.getDefault("VQT_DT_RMKS", _Entity.VQT_DT_RMKS);
        _Entity.UPDATE_VEN_ITEM = objDefault.getDefault("UPDATE_VEN_ITEM", _Entity.UPDATE_VEN_ITEM);
        _Entity.LEAD_TM = objDefault.getDefault("LEAD_TM", _Entity.LEAD_TM);
        _Entity.MIN_ORD = objDefault.getDefault("MIN_ORD", _Entity.MIN_ORD);
        _Entity.PKG_ORD = objDefault.getDefault("PKG_ORD", _Entity.PKG_ORD);
 
            ZZTrace.Debug(ZFILE_NAME, "_Entity.VQT_NO=" + _Entity.VQT_NO);
            // The header lookup runs before the VENRTBM lookup because it may replace VEN_CODE.
            // The VENRTBM lookup below then uses the code taken from the header, not the defaulted
            // one.
            if (!Util.IsNullOrEmpty(_Entity.VQT_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.VQTHDTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VQT_NO", _Entity.VQT_NO);
                _DataPermission.TABLE_NAME = "VQTHDTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "VQTHDTM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.VQTHDTMEntity objDataEntity = (Ixlelin.Entity.VQTHDTMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        _Entity.VQT_NO = objDataEntity.VQT_NO;
                        // CCY_CODE and VEN_CODE from the header overwrite whatever getDefault
                        // produced for them above.
                        _Entity.CCY_CODE = objDataEntity.CCY_CODE;
                        _Entity.VEN_CODE = objDataEntity.VEN_CODE;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);
            if (!Util.IsNullOrEmpty(_Entity.VEN_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.VENRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                _DataPermission.TABLE_NAME = "VENRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.VENRTBMEntity objDataEntity = (Ixlelin.Entity.VENRTBMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        // Sets VEN_NAME01 from the VENRTBM row, along with the stored VEN_CODE.
                        _Entity.VEN_CODE = objDataEntity.VEN_CODE;
                        _Entity.VEN_NAME01 = objDataEntity.VEN_NAME01;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.PARTBLMEntity objDataEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        // The item row supplies ITEM_NAME01, ITEM_NAME02 and UOM_CODE. UOM_VQT is
                        // set to the same UOM_CODE, so the two match, and AddNew/Update will then
                        // force UOM_XCHG to 1.
                        _Entity.ITEM_NO = objDataEntity.ITEM_NO;
                        _Entity.ITEM_NAME01 = objDataEntity.ITEM_NAME01;
                        _Entity.ITEM_NAME02 = objDataEntity.ITEM_NAME02;
                        _Entity.UOM_CODE = objDataEntity.UOM_CODE;
                        _Entity.UOM_VQT = objDataEntity.UOM_CODE;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

		    return _Entity;
		}
		
		/// <summary>
		/// Applies Default to each element in order and returns a new list holding the same
		/// instances.
		/// </summary>
		public List<UID02802BE> Default(List<UID02802BE> _Entitys)
		{
		    List<UID02802BE> objEntitys = new List<UID02802BE>();
		    foreach (UID02802BE item in _Entitys)
		    {
		        objEntitys.Add(Default(item));
		    }
		    return objEntitys;
		}
	    #endregion
		
		#region Search/Retrieves/Functions
		/// <summary>
		/// Builds a result grid for the screen. It first checks the ACCESS right and returns
		/// NotAccessRight if that fails. Then it loads the stored statement QID02802B, adds up to
		/// three filters from the T1/V1, T2/V2 and T3/V3 pairs in objEventArgs.Data, and runs the
		/// query. Each row goes into a Wxf table whose columns follow oZZQLite.AttributeMappings,
		/// together with a PK_DATA string built from the key columns.
		/// </summary>
		public UID02802BE Search(Ixlelin.Framework.Business.XEventArgs objEventArgs, UID02802BE _Entity)
		{
		    // unlock main data access right
		    if (!_DocsPermission.AccessRight("UID02802B", ZZLOGON_ID, "ACCESS"))
		    {
		        _Entity.Exceptions.Add(new LogisticException("UID02802B", "NotAccessRight", ""));
		        return _Entity;
		    }
		    
		    Ixlelin.Framework.ZZSQLStatement oZZSQLStatement = new Ixlelin.Framework.ZZSQLStatement();
            oZZSQLStatement.Trans = Trans;
            oZZSQLStatement.UID_CODE = "UID02802B";
            oZZSQLStatement.ZZLiveBlock = ZZLiveBlock;
            // Restrict and qRows.Top are both one more than the requested Top. For example, Top 20
            // reads at most 21 rows.
            oZZSQLStatement.Restrict = objEventArgs.Top + 1;
            oZZSQLStatement.Process("QID02802B");
            
            Ixlelin.Framework.ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
            // Each pair adds one where clause. Data is indexed by these keys, so all six keys are
            // read whether or not the caller filled them.
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            // Make produces SQLStatement from the loaded statement plus the added clauses. It must
            // run after the AddXWhereClause calls and before the statement text is read.
            oZZQLite.Make();
		    
		    QueryRows qRows = new QueryRows(Trans);
		    qRows.CommandText = oZZQLite.SQLStatement;
		    qRows.Top = objEventArgs.Top + 1;
		    qRows.Open();
		    
		    Wxf objWxf = new Wxf();
		    
		    // The Wxf columns are declared once, in AttributeMappings order, between XDeclareStart
		    // and XDeclareFinal. That order must be complete before the first AddNew.
		    objWxf.XDeclareStart();
		    foreach(AttributeMapping Map in oZZQLite.AttributeMappings)
	        {
	            objWxf.XDeclare(Map);
	        }
            objWxf.XDeclareFinal();
            
            string objPK_DATA;
            Ixlelin.Framework.ZZCOLUMN objZZCOLUMN = new Ixlelin.Framework.ZZCOLUMN();
            objZZCOLUMN.Trans = Trans;
            // One Wxf row per result row. Rows are added with AddNew, filled, then committed with
            // Update before the cursor moves on.
            while (!qRows.EOF)
            {
                objPK_DATA = "";
                objWxf.AddNew();
                int i = 0;
                foreach(AttributeMapping Map in oZZQLite.AttributeMappings)
                {
                    // Values are read by position, so the SELECT column order must match the
                    // AttributeMappings order that the counter i walks through.
                    object objDataValue = qRows[i];
                    objWxf[Map.Name] = objDataValue;
                    // Loads the metadata for this table and column into objZZCOLUMN. PK_COLUMN_BIT
                    // then says whether the cell belongs to the key. This lookup runs for every
                    // cell of every row.
                    objZZCOLUMN.getDefault(Map.TableName, Map.ColumnName);
                    if (objZZCOLUMN.PK_COLUMN_BIT)
                    {
                        if (objPK_DATA != "")
                        {
                            objPK_DATA += "|";
                        }
                        // Each key cell becomes Base64("COLUMN=value"), and the parts are joined
                        // with "|". For example, key columns A=1 and B=2 give Base64("A=1") + "|"
                        // + Base64("B=2"). A null value concatenates as an empty string, giving
                        // "A=".
                        objPK_DATA += Framework.Util.ZZGeneral.Base64Encoder(Map.ColumnName + "=" + objDataValue);
                    }
                    i++;
                }
                // Lets the caller identify each grid row later by its key columns without
                // re-reading them.
                objWxf.PK_DATA = objPK_DATA;
                objWxf.Update();
                qRows.MoveNext();
            }
            // The cursor is closed only after EOF. If a read inside the loop throws, the cursor
            // stays open.
            qRows.Close();
            _Entity.Wxf = objWxf;
		    return _Entity;
		}
		
		/// <summary>
		/// Loads one VQTDTLM row into _Entity for record navigation. It checks the ACCESS right
		/// first. UDEF_CODE then picks a filter and a sort on VQT_DT, and the query runs under the
		/// data permission filter, optionally limited to one VQT_NO. Only the first row returned is
		/// used. That row is copied into the entity, VQTHDTM, VENRTBM and PARTBLM details are
		/// added, and DATA_STATUS_CODE is set to Verified. An empty result gets a status that
		/// depends on UDEF_CODE.
		/// </summary>
		public UID02802BE Retrieves(Ixlelin.Framework.Business.XEventArgs objEventArgs,UID02802BE _Entity)
		{
			
            // unlock main data access right
            if (!_DocsPermission.AccessRight("UID02802B", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02802B", "NotAccessRight", ""));
                return _Entity;
            }
            
			List<UID02802BE> objEntitys = new List<UID02802BE>();
			CriteriaRetrieve objFormRetrieve = new CriteriaRetrieve(typeof(Ixlelin.Entity.VQTDTLMEntity));
            objFormRetrieve.Top = objEventArgs.Top;
            objCondition = objFormRetrieve.NewCondition();
			
            // True means navigation treats ascending VQT_DT as forward. Each branch below flips
            // its comparison and sort when this is false.
            bool objZZOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");
            // FIRST sorts in the forward direction and LAST in reverse, so in both cases row 0 is
            // the record wanted. Example with ascending: FIRST sorts VQT_DT ascending and LAST
            // sorts it descending.
            if (objEventArgs.UDEF_CODE == "FIRST")
            {
                objFormRetrieve.OrderBy("VQT_DT", objZZOrderByAsc);
            }
            else if (objEventArgs.UDEF_CODE == "LAST")
            {
                objFormRetrieve.OrderBy("VQT_DT", !objZZOrderByAsc);
            }
            else if (objEventArgs.UDEF_CODE == "NEXT")
            {
                if(_Entity.P_DATA=="")
                {
                    if(objZZOrderByAsc)
                    {
                        objCondition.GreaterThan("VQT_DT", _Entity.VQT_DT);
                    }
                    else
                    {
                        objCondition.LessThan("VQT_DT", _Entity.VQT_DT);
                    }
                }
                else
                {
                    if(objZZOrderByAsc)
                    {
                        objCondition.GreaterThan("VQT_DT", _Entity.P_DATA);
                    }
                    else
                    {
                        objCondition.LessThan("VQT_DT", _Entity.P_DATA);
                    }
                }
                objFormRetrieve.OrderBy("VQT_DT", objZZOrderByAsc);
            }
            else if (objEventArgs.UDEF_CODE == "PREV")
            {
                if(objZZOrderByAsc)
                {
                    objCondition.LessThan("VQT_DT", _Entity.VQT_DT);
                }
                else
                {
                    objCondition.GreaterThan("VQT_DT", _Entity.VQT_DT);
                }
                objFormRetrieve.OrderBy("VQT_DT", !objZZOrderByAsc);
            }
            else if (objEventArgs.UDEF_CODE == "CANCEL")
            {
                objFormRetrieve.OrderBy("VQT_DT", objZZOrderByAsc);
            }
            else if (objEventArgs.UDEF_CODE == "LOOKUP")
            {
                ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
                string objLOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                string objLOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];
                
                // Add semi-colon for split as array
                objLOOKUP_COLUMN_NAME = objLOOKUP_COLUMN_NAME + ";";
                // Splitting after adding ";" turns "A;B" into "A;B;", which gives three entries:
                // "A", "B" and an empty string. Each entry goes through the loop below.
                string[] objParseParams = objLOOKUP_COLUMN_NAME.Split(';');
                for (int i = 0; i < objParseParams.Length; i++)
                {
                    string objSTRWHERE = objParseParams[i];
                    // With more than one Data entry, each expression is placed in its own
                    // condition created from objCondition. Otherwise it is added directly to
                    // objCondition.
                    if (objEventArgs.Data.Count > 1)
                    {
                        Condition objInnerCondition = objCondition.NewCondition();
                        objInnerCondition.Expression(objSTRWHERE, objLOOKUP_DATA);
                    }
                    else
                    {
                        objCondition.Expression(objSTRWHERE, objLOOKUP_DATA);
                    }
                }
                objFormRetrieve.OrderBy("VQT_DT", objZZOrderByAsc);
            }
            else if (objEventArgs.UDEF_CODE == "ACTIVETAB") 
            {
                if (_Entity.VQT_DT != "")
                {
                    objCondition.Equals("VQT_DT", _Entity.VQT_DT);
                }
                objFormRetrieve.OrderBy("VQT_DT", objZZOrderByAsc);
            }
            else
            {
                if (_Entity.VQT_DT != "")
                {
                    objCondition.Equals("VQT_DT", _Entity.VQT_DT);
                }
                objFormRetrieve.OrderBy("VQT_DT", objZZOrderByAsc);
            }
            
            
            // Lock for data access right
            _DataPermission.AccessCondition(objCondition);
			
			// A filled VQT_NO keeps navigation among rows that share that VQT_NO.
			if (!Util.IsNullOrEmpty(_Entity.VQT_NO))
			{
			    objCondition.Equals("VQT_NO",_Entity.VQT_NO);
			}
			
			List<Ixlelin.Entity.VQTDTLMEntity> objFormContainer = Trans.RetrieveEntitys<Ixlelin.Entity.VQTDTLMEntity>(objFormRetrieve);
			ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objFormContainer.Count);
            // Maps an empty result to a status the screen can act on: NEXT gives DataEOF, PREV
            // gives DataBOF, and FIRST or LAST gives DataBlank. LOOKUP, ACTIVETAB and other codes
            // return the entity unchanged and without an exception. CANCEL also marks it Verified.
            if ((objFormContainer.Count == 0)&&(objEventArgs.UDEF_CODE == "NEXT"))
            {
                _Entity.Exceptions.Add(new LogisticException("VQT_DT", "DataEOF", "DataEOF"));
                return _Entity;
            }
            else if((objFormContainer.Count == 0)&&(objEventArgs.UDEF_CODE == "PREV"))
            {
                _Entity.Exceptions.Add(new LogisticException("VQT_DT", "DataBOF", "DataBOF"));
                return _Entity;
            }
            else if((objFormContainer.Count == 0)&&((objEventArgs.UDEF_CODE == "FIRST")||(objEventArgs.UDEF_CODE == "LAST")))
            {
                _Entity.Exceptions.Add(new LogisticException("VQT_DT", "DataBlank", "DataBlank"));
                return _Entity;
            }
            else if((objFormContainer.Count == 0)&&(objEventArgs.UDEF_CODE == "LOOKUP"))
            {
                return _Entity;
            }
            else if((objFormContainer.Count == 0)&&(objEventArgs.UDEF_CODE == "ACTIVETAB"))
            {
                return _Entity;
            }
            else if((objFormContainer.Count == 0))
            {
                if(objEventArgs.UDEF_CODE == "CANCEL")
                {
                    _Entity.DATA_STATUS_CODE = "Verified";
                    return _Entity;
                }
                return _Entity;
            }
			
			// Only the first row is used, even when Top lets the query return more.
			Ixlelin.Entity.VQTDTLMEntity objEntity = objFormContainer[0];
			ZZTrace.IXLELIN_DEBUG_LOG = true;

             // Copies every stored column. The audit dates go through _Convert, so the caller gets
             // strings, not DateTime values.
             _Entity.VQT_NO = objEntity.VQT_NO;
             _Entity.VQT_DT = objEntity.VQT_DT;
             _Entity.SERIAL_NO = objEntity.SERIAL_NO;
             _Entity.PRIM_VQT = objEntity.PRIM_VQT;
             _Entity.ITEM_NO = objEntity.ITEM_NO;
             _Entity.UOM_CODE = objEntity.UOM_CODE;
             _Entity.VEN_ITEM_NO = objEntity.VEN_ITEM_NO;
             _Entity.VEN_ITEM_NAME01 = objEntity.VEN_ITEM_NAME01;
             _Entity.VQT_QTY = objEntity.VQT_QTY;
             _Entity.VQT_UNIT_PRICE = objEntity.VQT_UNIT_PRICE;
             _Entity.UOM_VQT = objEntity.UOM_VQT;
             _Entity.VQT_REQ_QTY = objEntity.VQT_REQ_QTY;
             _Entity.UOM_XCHG = objEntity.UOM_XCHG;
             _Entity.VQT_DT_RMKS = objEntity.VQT_DT_RMKS;
             _Entity.UPDATE_VEN_ITEM = objEntity.UPDATE_VEN_ITEM;
             _Entity.LEAD_TM = objEntity.LEAD_TM;
             _Entity.MIN_ORD = objEntity.MIN_ORD;
             _Entity.PKG_ORD = objEntity.PKG_ORD;
             _Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
             _Entity.UZADD_USER = objEntity.ZADD_USER;
             _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
             _Entity.UZCHG_USER = objEntity.ZCHG_USER;
             _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
             _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
             _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
             _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
             _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
             _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;

            ZZTrace.Debug(ZFILE_NAME, "_Entity.VQT_NO=" + _Entity.VQT_NO);
            // These lookups only add display fields. Unlike Default, the PARTBLM lookup here
            // leaves UOM_CODE and UOM_VQT as they were read from the row.
            if (!Util.IsNullOrEmpty(_Entity.VQT_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.VQTHDTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VQT_NO", _Entity.VQT_NO);
                _DataPermission.TABLE_NAME = "VQTHDTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "VQTHDTM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.VQTHDTMEntity objDataEntity = (Ixlelin.Entity.VQTHDTMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        _Entity.VQT_NO = objDataEntity.VQT_NO;
                        _Entity.CCY_CODE = objDataEntity.CCY_CODE;
                        _Entity.VEN_CODE = objDataEntity.VEN_CODE;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);
            if (!Util.IsNullOrEmpty(_Entity.VEN_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.VENRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                _DataPermission.TABLE_NAME = "VENRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.VENRTBMEntity objDataEntity = (Ixlelin.Entity.VENRTBMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        _Entity.VEN_CODE = objDataEntity.VEN_CODE;
                        _Entity.VEN_NAME01 = objDataEntity.VEN_NAME01;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.PARTBLMEntity objDataEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        _Entity.ITEM_NO = objDataEntity.ITEM_NO;
                        _Entity.ITEM_NAME01 = objDataEntity.ITEM_NAME01;
                        _Entity.ITEM_NAME02 = objDataEntity.ITEM_NAME02;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            // Reached only when a row was found and copied. The screen treats the entity as
            // loaded.
            _Entity.DATA_STATUS_CODE = "Verified";
			return _Entity;
		}
		
		/// <summary>
		/// Inserts one VQTDTLM row. It checks the ADDNEW right, derives the unit fields, and
		/// returns early if Verify reports anything. It then takes a serial and a new VQT_DT from
		/// ZZHDKeyLib, refuses a key that already exists, stamps the add audit and security codes,
		/// computes VQT_REQ_QTY, and saves. Afterwards it adds the header, VENRTBM and PARTBLM
		/// details to _Entity for display.
		/// </summary>
		public UID02802BE AddNew(UID02802BE _Entity)
		{
		    // unlock main data access right
		    if (!_DocsPermission.AccessRight("UID02802B", ZZLOGON_ID, "ADDNEW"))
		    {
		        _Entity.Exceptions.Add(new LogisticException("UID02802B", "NotAddnewRight", ""));
		        return _Entity;
		    }
		    
			_Entity.ATVT_CODE = "ADDNEW";
            // An empty UOM_VQT falls back to UOM_CODE. Example: UOM_CODE "PCS" with UOM_VQT ""
            // becomes "PCS"/"PCS", and the next test then sets UOM_XCHG to 1. With UOM_VQT "BOX",
            // UOM_XCHG stays as supplied.
            if (_Entity.UOM_VQT == "")
            {
                _Entity.UOM_VQT = _Entity.UOM_CODE;
            }
            if (_Entity.UOM_VQT == _Entity.UOM_CODE)
            {
                _Entity.UOM_XCHG = 1;
            }
			// Verify runs after the unit defaults, so a UOM_VQT copied from UOM_CODE is checked
			// too. Any exception, including one from Verify, stops the insert before anything is
			// written.
			_Entity = Verify(_Entity);
			if(_Entity.Exceptions.Count>0)
			{
			    return _Entity;
			}
			
			Ixlelin.Entity.VQTDTLMEntity objEntity = new Ixlelin.Entity.VQTDTLMEntity();
			// ZZHDKeyLib is linked to the header through VQT_NO and asked for the next serial of
			// VQTDTLM under prefix UID02802B. After getSerial, LAST_NO supplies SERIAL_NO and
			// DT_NO the new key.
			Framework.ZZHDKeyLib ZZHDKeyLib = new Framework.ZZHDKeyLib();
             ZZHDKeyLib.Trans = Trans;
             ZZHDKeyLib.LNK_COLUMN("VQT_NO",_Entity.VQT_NO);
             ZZHDKeyLib.LNK_COLUMN_VALUE = _Entity.VQT_NO;
             ZZHDKeyLib.PREFIX_CODE = "UID02802B";
             ZZHDKeyLib.getSerial("VQTDTLM");
             int objSERIAL_NO = ZZHDKeyLib.LAST_NO;
             // Any VQT_DT sent by the caller is replaced by the generated key.
             _Entity.VQT_DT = ZZHDKeyLib.DT_NO;
             objEntity.VQT_DT = _Entity.VQT_DT;
             // Loads by the key set on objEntity. If Verified comes back true, a row with this
             // VQT_DT already exists, and the insert is refused with DataExist.
             Trans.RetrieveEntity(objEntity);
             if (objEntity.Verified)
             {
                 _Entity.Exceptions.Add(new LogisticException("VQT_DT", "DataExist", _Entity.VQT_DT));
                 return _Entity;
             }
			// Creation is stamped with local server time and the logon id.
			objEntity.ZADD_DATE = DateTime.Now;
			objEntity.ZADD_USER = ZZLOGON_ID;
			
			// TABLE_NAME is set back to VQTDTLM because the lookups in Verify left it on another
			// table. DataAccessRight then fills ACCESS_AUTH for this table.
			_DataPermission.TABLE_NAME = "VQTDTLM";
			_DataPermission.DataAccessRight();
			// The six security codes and SECURITY_RIGHT from ACCESS_AUTH are stored on the new
			// row. The codes are also echoed to the caller below.
			objEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			objEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			objEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			objEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			objEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			objEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			objEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
			
             _Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
             _Entity.UZADD_USER = objEntity.ZADD_USER;
             // ZCHG_DATE and ZCHG_USER are not assigned on a new row, so the echoed values are
             // whatever a fresh VQTDTLMEntity holds.
             _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
             _Entity.UZCHG_USER = objEntity.ZCHG_USER;
             _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
             _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
             _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
             _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
             _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
             _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;
            // Required quantity is the exchange factor times the entered quantity. For example,
            // UOM_XCHG 12 and VQT_QTY 5 give VQT_REQ_QTY 60. When the two units match, UOM_XCHG is
            // 1, so the result equals VQT_QTY.
            _Entity.VQT_REQ_QTY = _Entity.UOM_XCHG * _Entity.VQT_QTY;

            objEntity.VQT_NO = _Entity.VQT_NO;
            objEntity.VQT_DT = _Entity.VQT_DT;
            objEntity.PRIM_VQT = _Entity.PRIM_VQT;
            objEntity.ITEM_NO = _Entity.ITEM_NO;
            objEntity.UOM_CODE = _Entity.UOM_CODE;
            objEntity.VEN_ITEM_NO = _Entity.VEN_ITEM_NO;
            objEntity.VEN_ITEM_NAME01 = _Entity.VEN_ITEM_NAME01;
            objEntity.VQT_QTY = _Entity.VQT_QTY;
            objEntity.VQT_UNIT_PRICE = _Entity.VQT_UNIT_PRICE;
            objEntity.UOM_VQT = _Entity.UOM_VQT;
            objEntity.VQT_REQ_QTY = _Entity.VQT_REQ_QTY;
            objEntity.UOM_XCHG = _Entity.UOM_XCHG;
            objEntity.VQT_DT_RMKS = _Entity.VQT_DT_RMKS;
            objEntity.UPDATE_VEN_ITEM = _Entity.UPDATE_VEN_ITEM;
            objEntity.LEAD_TM = _Entity.LEAD_TM;
            objEntity.MIN_ORD = _Entity.MIN_ORD;
            objEntity.PKG_ORD = _Entity.PKG_ORD;
            // The generated serial goes to both the stored row and the returned entity.
            objEntity.SERIAL_NO = objSERIAL_NO;
            _Entity.SERIAL_NO = objSERIAL_NO;
			// The row is persisted here. The lookups below only fill display fields on _Entity and
			// do not change what was saved.
			Trans.SaveChanges(objEntity);
			
            ZZTrace.Debug(ZFILE_NAME, "_Entity.VQT_NO=" + _Entity.VQT_NO);
            if (!Util.IsNullOrEmpty(_Entity.VQT_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.VQTHDTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VQT_NO", _Entity.VQT_NO);
                _DataPermission.TABLE_NAME = "VQTHDTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "VQTHDTM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.VQTHDTMEntity objDataEntity = (Ixlelin.Entity.VQTHDTMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        _Entity.VQT_NO = objDataEntity.VQT_NO;
                        _Entity.CCY_CODE = objDataEntity.CCY_CODE;
                        _Entity.VEN_CODE = objDataEntity.VEN_CODE;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);
            if (!Util.IsNullOrEmpty(_Entity.VEN_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.VENRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                _DataPermission.TABLE_NAME = "VENRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.VENRTBMEntity objDataEntity = (Ixlelin.Entity.VENRTBMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        _Entity.VEN_CODE = objDataEntity.VEN_CODE;
                        _Entity.VEN_NAME01 = objDataEntity.VEN_NAME01;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
            if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    Ixlelin.Entity.PARTBLMEntity objDataEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];
                    if (objDataEntity.Verified)
                    {
                        _Entity.ITEM_NO = objDataEntity.ITEM_NO;
                        _Entity.ITEM_NAME01 = objDataEntity.ITEM_NAME01;
                        _Entity.ITEM_NAME02 = objDataEntity.ITEM_NAME02;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            _Entity.DATA_STATUS_CODE = "Verified";
			return _Entity;
		}

		/// <summary>
		/// Changes an existing VQTDTLM row found by VQT_DT. It checks the UPDATE right, applies the
		/// same unit defaults as AddNew, requires VQT_DT, and runs Verify. It then loads the row
		/// under the update permission filter, overwrites its editable columns, stamps the change
		/// audit, saves, and adds display fields. A missing or unverified row gives DataNotFd with
		/// no detail.
		/// </summary>
		public UID02802BE Update(UID02802BE _Entity)
		{
		    // unlock main data access right
		    if (!_DocsPermission.AccessRight("UID02802B", ZZLOGON_ID, "UPDATE"))
		    {
		        _Entity.Exceptions.Add(new LogisticException("UID02802B", "NotUpdateRight", ""));
		        return _Entity;
		    }
		    
			_Entity.ATVT_CODE = "UPDATE";
            if (_Entity.UOM_VQT == "")
            {
                _Entity.UOM_VQT = _Entity.UOM_CODE;
            }
            if (_Entity.UOM_VQT == _Entity.UOM_CODE)
            {
                _Entity.UOM_XCHG = 1;
            }
            // A missing VQT_DT is recorded but does not return at once. Verify still runs, so
            // every field error comes back in one response.
            if (_Entity.VQT_DT == "")
            {
                _Entity.Exceptions.Add(new LogisticException("VQT_DT", "DataMiss", ""));
            }
			_Entity = Verify(_Entity);
			if(_Entity.Exceptions.Count>0)
			{
			    return _Entity;
			}
			
			objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.VQTDTLMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("VQT_DT",_Entity.VQT_DT);
			// TABLE_NAME is reset to VQTDTLM and its rights are reloaded before UpdateCondition.
			// Verify will have pointed TABLE_NAME at a lookup table.
			_DataPermission.TABLE_NAME = "VQTDTLM";
			_DataPermission.DataAccessRight();
			// The update permission filter is added to the key match, so a row the user may not
			// update is reported as DataNotFd rather than changed.
			_DataPermission.UpdateCondition(objCondition);
			EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
			// The row is written only when it is both found and Verified. Both failures give the
			// same DataNotFd.
			if(objEntity!=null)
			{
				Ixlelin.Entity.VQTDTLMEntity objDataEntity = (Ixlelin.Entity.VQTDTLMEntity)objEntity;
				if (objDataEntity.Verified)
				{
					// Only the change stamp is set. ZADD_DATE and ZADD_USER keep their stored
					// values, and the echo below returns them.
					objDataEntity.ZCHG_DATE = DateTime.Now;
					objDataEntity.ZCHG_USER = ZZLOGON_ID;
			        // Recomputed from the possibly edited UOM_XCHG and VQT_QTY, with the same rule
			        // as AddNew, so the stored product stays consistent with its factors.
			        _Entity.VQT_REQ_QTY = _Entity.UOM_XCHG * _Entity.VQT_QTY;

                    objDataEntity.VQT_NO = _Entity.VQT_NO;
                    objDataEntity.VQT_DT = _Entity.VQT_DT;
                    objDataEntity.PRIM_VQT = _Entity.PRIM_VQT;
                    objDataEntity.ITEM_NO = _Entity.ITEM_NO;
                    objDataEntity.UOM_CODE = _Entity.UOM_CODE;
                    objDataEntity.VEN_ITEM_NO = _Entity.VEN_ITEM_NO;
                    objDataEntity.VEN_ITEM_NAME01 = _Entity.VEN_ITEM_NAME01;
                    objDataEntity.VQT_QTY = _Entity.VQT_QTY;
                    objDataEntity.VQT_UNIT_PRICE = _Entity.VQT_UNIT_PRICE;
                    objDataEntity.UOM_VQT = _Entity.UOM_VQT;
                    objDataEntity.VQT_REQ_QTY = _Entity.VQT_REQ_QTY;
                    objDataEntity.UOM_XCHG = _Entity.UOM_XCHG;
                    objDataEntity.VQT_DT_RMKS = _Entity.VQT_DT_RMKS;
                    objDataEntity.UPDATE_VEN_ITEM = _Entity.UPDATE_VEN_ITEM;
                    objDataEntity.LEAD_TM = _Entity.LEAD_TM;
                    objDataEntity.MIN_ORD = _Entity.MIN_ORD;
                    objDataEntity.PKG_ORD = _Entity.PKG_ORD;
					// The edited row is saved before the display lookups, which only touch
					// _Entity.
					Trans.SaveChanges(objDataEntity);
					
                    ZZTrace.Debug(ZFILE_NAME, "_Entity.VQT_NO=" + _Entity.VQT_NO);
                    if (!Util.IsNullOrEmpty(_Entity.VQT_NO))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.VQTHDTMEntity));
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("VQT_NO", _Entity.VQT_NO);
                        _DataPermission.TABLE_NAME = "VQTHDTM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "VQTHDTM" + objEntityContainer.Count);
                        if (objEntityContainer.Count > 0)
                        {
                            Ixlelin.Entity.VQTHDTMEntity objHeaderEntity = (Ixlelin.Entity.VQTHDTMEntity)objEntityContainer[0];
                            if (objHeaderEntity.Verified)
                            {
                                _Entity.VQT_NO = objHeaderEntity.VQT_NO;
                                _Entity.CCY_CODE = objHeaderEntity.CCY_CODE;
                                _Entity.VEN_CODE = objHeaderEntity.VEN_CODE;
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }
                    ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);
                    if (!Util.IsNullOrEmpty(_Entity.VEN_CODE))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.VENRTBMEntity));
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("VEN_CODE", _Entity.VEN_CODE);
                        _DataPermission.TABLE_NAME = "VENRTBM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);
                        if (objEntityContainer.Count > 0)
                        {
                            Ixlelin.Entity.VENRTBMEntity objVendorEntity = (Ixlelin.Entity.VENRTBMEntity)objEntityContainer[0];
                            if (objVendorEntity.Verified)
                            {
                                _Entity.VEN_CODE = objVendorEntity.VEN_CODE;
                                _Entity.VEN_NAME01 = objVendorEntity.VEN_NAME01;
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }
                    ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
                    if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
                        _DataPermission.TABLE_NAME = "PARTBLM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
                        if (objEntityContainer.Count > 0)
                        {
                            Ixlelin.Entity.PARTBLMEntity objItemEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];
                            if (objItemEntity.Verified)
                            {
                                _Entity.ITEM_NO = objItemEntity.ITEM_NO;
                                _Entity.ITEM_NAME01 = objItemEntity.ITEM_NAME01;
                                _Entity.ITEM_NAME02 = objItemEntity.ITEM_NAME02;
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }

                     // Echoes the audit and security values of the saved row, with dates formatted
                     // by _Convert.
                     _Entity.UZADD_DATE = _Convert.ToDateTimeString(objDataEntity.ZADD_DATE);
                     _Entity.UZADD_USER = objDataEntity.ZADD_USER;
                     _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objDataEntity.ZCHG_DATE);
                     _Entity.UZCHG_USER = objDataEntity.ZCHG_USER;
                     _Entity.USECURITY_CODE1 = objDataEntity.ZSECURITY_CODE1;
                     _Entity.USECURITY_CODE2 = objDataEntity.ZSECURITY_CODE2;
                     _Entity.USECURITY_CODE3 = objDataEntity.ZSECURITY_CODE3;
                     _Entity.USECURITY_CODE4 = objDataEntity.ZSECURITY_CODE4;
                     _Entity.USECURITY_CODE5 = objDataEntity.ZSECURITY_CODE5;
                     _Entity.USECURITY_CODE6 = objDataEntity.ZSECURITY_CODE6;
					// Set only on a successful save. Each failure path leaves DATA_STATUS_CODE as
					// it came in.
					_Entity.DATA_STATUS_CODE = "Verified";
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("VQT_DT", "DataNotFd", ""));
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("VQT_DT", "DataNotFd", ""));
			}
			
			return _Entity;
		}
		
		/// <summary>
		/// Removes one VQTDTLM row found by VQT_DT under the delete permission filter, after
		/// checking the DELETE right. An empty VQT_DT returns DataMiss immediately. Verify is not
		/// called. A missing or unverified row gives DataNotFd. On success the entity comes back
		/// without exceptions, and DATA_STATUS_CODE is unchanged.
		/// </summary>
		public UID02802BE Delete(UID02802BE _Entity)
		{
		    // unlock main data access right
		    if (!_DocsPermission.AccessRight("UID02802B", ZZLOGON_ID, "DELETE"))
		    {
		        _Entity.Exceptions.Add(new LogisticException("UID02802B", "NotDeleteRight", ""));
		        return _Entity;
		    }
		    
			_Entity.ATVT_CODE = "DELETE";
            if (_Entity.VQT_DT == "")
            {
                _Entity.Exceptions.Add(new LogisticException("VQT_DT", "DataMiss", ""));
                return _Entity;
            }
			
			objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.VQTDTLMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("VQT_DT",_Entity.VQT_DT);
			// The delete permission restriction joins the key match, so rows the user may not
			// delete are never returned and end up as DataNotFd.
			_DataPermission.DeleteCondition(objCondition);
			EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
			if(objEntity!=null)
			{
				if (objEntity.Verified)
				{
				    // Only a row that was found and Verified reaches DeleteEntity.
				    Trans.DeleteEntity(objEntity);
				}
				else
				{
				    _Entity.Exceptions.Add(new LogisticException("VQT_DT", "DataNotFd", ""));
				    return _Entity;
				}
			}
			else
			{
			    _Entity.Exceptions.Add(new LogisticException("VQT_DT", "DataNotFd", ""));
			}
			
			return _Entity;
		}
		
		public UID02802BE UserDefine(Ixlelin.Framework.Business.XEventArgs cMethod, UID02802BE _Entity)
		{
		
			return _Entity;
		}
		#endregion
	}
}
