/*
 * Drives the UID02802B panel for one request. OnInit lets the view read the request, then copies
 * its database name, event arguments and view status into the base action; OnInit must run before
 * Process, which opens a writeable StreamContext on that DbName. Process hands the context to the
 * model with the live block, calls Initialize and then runs base.Process. Each handler except
 * OnDelete sends an entity through one model method and puts the returned entity into the view
 * only on success: no exceptions, or status Verified for retrieves. A thrown exception rolls the
 * transaction back, and Trans is closed in every case.
 */
using System;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
namespace Ixlelin.UserPanel
{
    public class UID02802BUI : Ixlelin.Framework.Business.BaseAction
    {
        public UID02802BUI() { ; }
        private const string ZFILE_NAME = "UID02802BC";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// _XEventArgs lives as long as this instance, so Data entries set by a LOOKUP remain set
        /// if the same instance handles a later OnRetrieve or OnUserDef.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();
        private UID02802BM _UID02802BM = new UID02802BM();
        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        private Ixlelin.Framework.UI.WebCellsPanel oWebWxfPanel = new Ixlelin.Framework.UI.WebCellsPanel();
        private Ixlelin.Framework.ZZCaptions _Captions = new Ixlelin.Framework.ZZCaptions();
        private UID02802BV _UID02802BV = new UID02802BV();
        /// <summary>
        /// The defined code picks how the search is set up. Any code other than LOOKUP, PICKUP and
        /// ACTIVETAB, such as the NEXT sent by OnDelete, goes straight to the common retrieve with
        /// the header number.
        /// </summary>
        public override void OnRetrieve(String cDefined_Code)
        {

            
            _XEventArgs.UDEF_CODE = cDefined_Code;
            UID02802BE _UID02802BE = _UID02802BV.Entity;
            
         
            if (cDefined_Code == "LOOKUP")
            {
                // There are three cases: no column chosen searches VQT_DT, the marker
                // ZZLOOKUP_ANY_COLUMN searches a fixed column list, and any other value is used as
                // the column name. In each case the lookup text and column are stored in ZZPanels
                // under UID02802B, so ACTIVETAB can restore them.
                if (_UID02802BV.ZZWebOption != "")
                {
                    if (_UID02802BV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02802BV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02802BV.ZZWebOption;
                        _UID02802BV.ZZPanels["UID02802B", "lookup"] = _UID02802BV.ZZLookup;
                        _UID02802BV.ZZPanels["UID02802B", "column"] = _UID02802BV.ZZWebOption;
                    }
                    else
                    {
                        // Each append adds a leading semicolon, so after two appends ZZCOLUMN is
                        // ;VQTDTLM.VQT_NO;VQTDTLM.VQT_DT, and the finished string lists eight
                        // qualified columns behind a leading separator. The panel stores the
                        // marker, not this list, so the list is rebuilt on each any-column lookup.
                        string ZZCOLUMN = "";
ZZCOLUMN = ZZCOLUMN + ";" + "VQTDTLM.VQT_NO"; 
ZZCOLUMN = ZZCOLUMN + ";" + "VQTDTLM.VQT_DT"; 
ZZCOLUMN = ZZCOLUMN + ";" + "VQTDTLM.ITEM_NO"; 
ZZCOLUMN = ZZCOLUMN + ";" + "VQTDTLM.UOM_CODE"; 
ZZCOLUMN = ZZCOLUMN + ";" + "VQTDTLM.VEN_ITEM_NO"; 
ZZCOLUMN = ZZCOLUMN + ";" + "VQTDTLM.VEN_ITEM_NAME01"; 
ZZCOLUMN = ZZCOLUMN + ";" + "VQTDTLM.UOM_VQT"; 
ZZCOLUMN = ZZCOLUMN + ";" + "VQTDTLM.VQT_DT_RMKS"; 
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02802BV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = ZZCOLUMN;
                        _UID02802BV.ZZPanels["UID02802B", "lookup"] = _UID02802BV.ZZLookup;
                         _UID02802BV.ZZPanels["UID02802B", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02802BV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "VQT_DT";
                    _UID02802BV.ZZPanels["UID02802B", "lookup"] = _UID02802BV.ZZLookup;
                     // The panel column is set to "VQT_DT", the column searched, so a later
                     // ACTIVETAB restores ZZWebOption to that column.
                     _UID02802BV.ZZPanels["UID02802B", "column"] = "VQT_DT";
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                // ZZEventOpts is split into key=value pairs on the | and = characters, with
                // DecodeBase64 set. Only the VQT_DT pair is copied into the entity; any other keys
                // are ignored.
                Spliter oSpliter = new Spliter(_UID02802BV.ZZEventOpts);
                oSpliter.Separator = '|';
                oSpliter.Separatorb = '=';
                oSpliter.DecodeBase64 = true;
                oSpliter.Split();
                _UID02802BE.VQT_DT = oSpliter["VQT_DT"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // ACTIVETAB restores the view's lookup text, column and stage, and the panel's
                // view status, from the values stored in ZZPanels under UID02802B.
                _UID02802BV.ZZLookup = _UID02802BV.ZZPanels["UID02802B", "lookup"];
                  _UID02802BV.ZZWebOption = _UID02802BV.ZZPanels["UID02802B", "column"];
                  _UID02802BV.ZZEventStage = _UID02802BV.ZZPanels["UID02802B", "stage"];
                  oWebWxfPanel.VIEW_STATUS = _UID02802BV.ZZPanels.getVContexts("UID02802B", "view_status");
                _UID02802BE.VQT_NO = _UID02802BV.ZZPanels["UID02802A", "XVQT_NO"];
            }
            // This runs for every defined code, so the entity given to Retrieves carries the
            // header number from panel UID02802A whatever a branch above set.
            _UID02802BE.VQT_NO = _UID02802BV.ZZPanels["UID02802A", "XVQT_NO"];
        
			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE1 "); 
			UID02802BE _UID02802BE_RESULT = _UID02802BM.Retrieves(_XEventArgs, _UID02802BE);
			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE2 " + _UID02802BE_RESULT.DATA_STATUS_CODE);
			foreach(LogisticException x in _UID02802BE_RESULT.Exceptions) 
			{ 
				ZZTrace.Debug(ZFILE_NAME,"...123456...Exceptions " + x.Name + " - " + x.Logistic + " - " + x.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count " + _UID02802BE_RESULT.Exceptions.Count);
			ZZTrace.Debug(ZFILE_NAME, _UID02802BE_RESULT.VQT_DT); 

            // Both branches accept only a Verified result. Otherwise the view keeps its previous
            // entity and status codes, while the exceptions are still passed on.
            if (cDefined_Code == "LOOKUP")
            {
                if (_UID02802BE_RESULT.DATA_STATUS_CODE == "Verified")
                {
                    _UID02802BV.Entity = _UID02802BE_RESULT;
                    _UID02802BV.ZZVIEW_STATUS_CODE = _UID02802BV.ZZEventStatus;
_UID02802BV.ZZVIEW_STAGEU_CODE = _UID02802BV.ZZEventStage;
                }
            }
            else if (_UID02802BE_RESULT.DATA_STATUS_CODE == "Verified")
            {           
                _UID02802BV.Entity = _UID02802BE_RESULT;
                _UID02802BV.ZZVIEW_STATUS_CODE = _UID02802BV.ZZEventStatus;
_UID02802BV.ZZVIEW_STAGEU_CODE = _UID02802BV.ZZEventStage;
            }
            // This replaces the view's exception list with the result's even on success, so an
            // empty list leaves no earlier messages in the view.
            _UID02802BV.Exceptions = _UID02802BE_RESULT.Exceptions;
        }
        public override void OnDefault()
        {
            // New, pressed in VIEW, starts from an empty line of the header's quotation; RefreshData,
            // posted in ADDNEW or UPDATE, keeps what the user typed.
            UID02802BE _UID02802BE = _UID02802BV.Entity;
            // ZZVIEW_STATUS_CODE is the base copy taken in OnInit. In any status other than ADDNEW
            // or UPDATE, the fresh entity has only VQT_NO set; every other field keeps its class
            // default, such as DATA_STATUS_CODE Unproven.
            if (ZZVIEW_STATUS_CODE != "ADDNEW" && ZZVIEW_STATUS_CODE != "UPDATE")
            {
                _UID02802BE = new UID02802BE();
                _UID02802BE.VQT_NO = _UID02802BV.ZZPanels["UID02802A", "XVQT_NO"];
            }
            UID02802BE _UID02802BE_RESULT = _UID02802BM.Default(_UID02802BE);
            if (_UID02802BE_RESULT.Exceptions.Count == 0)
            {                
                // Commit comes before the view is updated. If the result has exceptions, nothing
                // is committed here, and Process closes Trans without a rollback, because it rolls
                // back only on thrown exceptions.
                Trans.Commit();
                _UID02802BV.Entity = _UID02802BE_RESULT;
                _UID02802BV.ZZVIEW_STATUS_CODE = _UID02802BV.ZZEventStatus;
_UID02802BV.ZZVIEW_STAGEU_CODE = _UID02802BV.ZZEventStage;
            }
            _UID02802BV.Exceptions = _UID02802BE_RESULT.Exceptions;
        }
        public override void OnUpdate()
        {
            UID02802BE _UID02802BE_RESULT = _UID02802BM.Update(_UID02802BV.Entity);
			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE2 " + _UID02802BE_RESULT.DATA_STATUS_CODE);
			foreach(LogisticException x in _UID02802BE_RESULT.Exceptions) 
			{ 
				ZZTrace.Debug(ZFILE_NAME,"...123456...Exceptions " + x.Name + " - " + x.Logistic + " - " + x.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count " + _UID02802BE_RESULT.Exceptions.Count);
			if (_UID02802BE_RESULT.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02802BV.Entity = _UID02802BE_RESULT;
                _UID02802BV.ZZVIEW_STATUS_CODE = _UID02802BV.ZZEventStatus;
_UID02802BV.ZZVIEW_STAGEU_CODE = _UID02802BV.ZZEventStage;
            }
            _UID02802BV.Exceptions = _UID02802BE_RESULT.Exceptions;
        }
        public override void OnAddNew()
        {
            UID02802BE _UID02802BE_RESULT = _UID02802BM.AddNew(_UID02802BV.Entity);
			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE2 " + _UID02802BE_RESULT.DATA_STATUS_CODE);
			foreach(LogisticException x in _UID02802BE_RESULT.Exceptions) 
			{ 
				ZZTrace.Debug(ZFILE_NAME,"...123456...Exceptions " + x.Name + " - " + x.Logistic + " - " + x.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count " + _UID02802BE_RESULT.Exceptions.Count);
			if (_UID02802BE_RESULT.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02802BV.Entity = _UID02802BE_RESULT;
                _UID02802BV.ZZVIEW_STATUS_CODE = _UID02802BV.ZZEventStatus;
_UID02802BV.ZZVIEW_STAGEU_CODE = _UID02802BV.ZZEventStage;
            }
            _UID02802BV.Exceptions = _UID02802BE_RESULT.Exceptions;
        }
        public override void OnDelete()
        {
            UID02802BE _UID02802BE_RESULT = _UID02802BM.Delete(_UID02802BV.Entity);

            if (_UID02802BE_RESULT.Exceptions.Count == 0)
            {
                Trans.Commit();
                // NEXT matches none of OnRetrieve's named branches, so it runs the common path:
                // VQT_NO comes from panel UID02802A, Retrieves runs on the same Trans after the
                // commit, and the view entity is replaced only if the result is Verified.
                // OnRetrieve also sets the view's exceptions, but the assignment at the end of
                // this method overwrites them with the delete result's list.
                OnRetrieve("NEXT");
                _UID02802BV.ZZVIEW_STATUS_CODE = _UID02802BV.ZZEventStatus;
                _UID02802BV.ZZVIEW_STAGEU_CODE = _UID02802BV.ZZEventStage;
            }
            _UID02802BV.Exceptions = _UID02802BE_RESULT.Exceptions;
        }
        public override void OnUserDef(String cAction_Code, String cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02802BV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02802B";
            // Unlike OnDefault, OnAddNew, OnUpdate and OnDelete, this handler does not call
            // Trans.Commit after a result with no exceptions.
            UID02802BE _UID02802BE_RESULT = _UID02802BM.UserDefine(_XEventArgs, _UID02802BV.Entity);
            if (_UID02802BE_RESULT.Exceptions.Count == 0)
            {
                _UID02802BV.Entity = _UID02802BE_RESULT;
                _UID02802BV.ZZVIEW_STATUS_CODE = _UID02802BV.ZZEventStatus;
_UID02802BV.ZZVIEW_STAGEU_CODE = _UID02802BV.ZZEventStage;
				ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }
            _UID02802BV.Exceptions = _UID02802BE_RESULT.Exceptions;
        }
        public override void Process()
        {
            try
            {

                // The model gets this same Trans, so any Commit or RollBack here applies to the
                // StreamContext the model was given.
                Trans = new StreamContext(DbName);
				Trans.Writeable = true;
                _UID02802BM.Trans = Trans;
                _UID02802BM.ZZLiveBlock = _UID02802BV.ZZLiveBlock;
                _UID02802BM.Initialize();
                base.Process();

				ZZTrace.Debug(ZFILE_NAME, "Process"); 
            }
            catch (LogisticException Ex)
            {
                // Business errors are shown to the user; any other exception is logged and shown
                // as SystemError.
                _UID02802BV.Exceptions.Add(Ex);
				ZZTrace.Error(ZFILE_NAME,Ex);
                // A failing rollback is only logged, so it cannot replace the error already added
                // for the user.
                try{ Trans.RollBack(); }
                catch(Exception Exy){ZZTrace.Error(ZFILE_NAME, Exy);}
            }
            catch (Exception Ex)
            {
                _UID02802BV.Exceptions.Add(new LogisticException("UID02802B", "SystemError", ""));
				ZZTrace.Error(ZFILE_NAME,Ex);
                try{ Trans.RollBack();}
                catch(Exception Exy){ZZTrace.Error(ZFILE_NAME, Exy);}
            }
            finally
            {
				// Close runs whether the request committed, rolled back or did neither.
				Trans.Close();
				ZZTrace.Debug(ZFILE_NAME,"Finally"); 
            }
        }
        public override void OnInit(System.Web.HttpContext objHttpContext)
        {
            // The view has to read the request first, because the database name, event arguments
            // and view status copied next come from it; Process and OnDefault use these base
            // fields.
            _UID02802BV.OnInit(objHttpContext);
            DbName = _UID02802BV.DbName;
            ZZEventArgs = _UID02802BV.ZZEventArgs;
            ZZVIEW_STATUS_CODE = _UID02802BV.ZZVIEW_STATUS_CODE;
            _UID02802BM.ZZLOGON_ID = _UID02802BV.ZZLOGON_ID;
            _UID02802BV.setValue();
        }
        public override void Render(System.Web.UI.HtmlTextWriter objTextWriter)
        {
            _UID02802BV.getValue();
            _UID02802BV.Render(objTextWriter);
        }
    }
}
