/*
 * Moves quote-detail values between an entity and a set of web input controls, and builds and
 * renders one data-entry window around them, with a toolbar, a quick lookup and a paged grid of
 * rows. OnInit must run first. It loads the per-request status map, opens the shared Trans
 * context, builds the panels, captions, fixed controls, custom-field controls and the grid, and
 * registers them all on oWindow. setValue copies posted control text into the entity, and getValue
 * copies entity values back into the controls. Render then sets up the toolbar, filters the grid
 * by the VQT_NO another panel published and by any lookup text, and writes the window. The entity,
 * objWebPanels, _STATUS_DATA and Trans are the state these calls share.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;

using Dot.StreamObject;

using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Holds the controls, the entity and the framework helpers for one screen instance. Callers
	/// can assign Entity, ZZLookup and ZZWebOption between OnInit and Render to change what is
	/// rendered and filtered.
	/// </summary>
	public class UID02802BV
	{
		/// <summary>
		/// Passed as the source tag to the ZZTrace calls in OnInit and Render.
		/// </summary>
		private const string ZFILE_NAME = "UID02802BV";
		/// <summary>
		/// Handed to the grid panel's ZZMUKI_EDITION during OnInit.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Render assigns this list to oWindow.Exceptions just before rendering, so entries added
		/// by callers before Render reach the window.
		/// </summary>
		public List<Dot.StreamObject.LogisticException> Exceptions = new List<Dot.StreamObject.LogisticException>();

		/// <summary>
		/// Created in OnInit. Every fixed and custom-field control is added to it, then it is added
		/// to oWindow.
		/// </summary>
		private XForm oXForm;
		/// <summary>
		/// Opened on DbName in OnInit and handed to the converter, permission checker, tab builder,
		/// settings, lookup, window, grid and toolbars. It stays null until OnInit runs, so Render
		/// must not be called first.
		/// </summary>
		private StreamContext Trans;
		/// <summary>
		/// OnInit replaces this instance with the panels built by dbTab. getValue stores XVQT_DT
		/// under this screen's code. Render reads XVQT_NO stored under the UID02802A code to filter
		/// the grid.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		private XEventArgs objXEventArgs = new XEventArgs();
		
		private string _ATVT_CODE = "";
		/// <summary>
		/// Screen code used as the key for panels, captions, permissions, option entries and
		/// toolbars. OnInit assigns the same value again.
		/// </summary>
		private string UID_CODE = "UID02802B";
		private string _DbName = "";
		/// <summary>
		/// Backing value for the DATA_STATUS_CODE property, starting at "NONE". Render's toolbars
		/// read the entity's own DATA_STATUS_CODE instead.
		/// </summary>
		private string _DATA_STATUS_CODE = "NONE";
		
		private string _LOGON_LANG = "";
		/// <summary>
		/// Key into the live-session store. OnInit reads LOGON_ID from it, and LOGON_LANG when the
		/// status map has no language.
		/// </summary>
		private string _ZZLiveBlock = "";
		private string _ZZEventOpts = "";
		private string _ZZVIEW_STATUS_CODE = "";
		private string _ZZVIEW_STAGEU_CODE = "";
		private string _ZZEventStatus = "";
		private string _ZZEventStage = "";
		private string _ZZEventArgs = "";
		private string _ZZLOGON_ID = "";

		/// <summary>
		/// Converts in both directions between control text and typed entity fields. OnInit gives
		/// it the live block and Trans before any conversion runs.
		/// </summary>
		private XConvert _Convert = new XConvert();
		private ZZCaptions _Captions = new ZZCaptions();
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();

		/// <summary>
		/// Per-request status map. OnInit loads it from the HttpContext, seeds the screen and query
		/// codes, and reads event and view state from it. setValue tests its IsPostBack entry.
		/// Render writes the view codes back and hands the whole map to the window.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		/// <summary>
		/// Its Text, exposed as ZZLookup, is the search value Render applies to the grid when an
		/// option is also chosen.
		/// </summary>
		private WebLookup _WebLookup = new WebLookup();
		/// <summary>
		/// Lists the searchable columns. Its Text, exposed as ZZWebOption, picks which column or
		/// columns Render matches the lookup text against.
		/// </summary>
		private WebOption _WebOption = new WebOption();

		/// <summary>
		/// Page container that receives the panels, lookup, form, grid and toolbar, and performs
		/// the final render.
		/// </summary>
		private Window oWindow = new Window();
		private WebBTNS objWebBTNS = new WebBTNS();
		/// <summary>
		/// Paged grid bound to query QID02802B. Render restricts it by VQT_NO and by the lookup
		/// text.
		/// </summary>
		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		
		/// <summary>
		/// Read-only security captions. OnInit adds them to the form only when the logon user has
		/// SECURITY_CODE access, but getValue fills their text either way.
		/// </summary>
		private WebCaption objVQTDTLM_USECURITY_CODE1 = new WebCaption();
		private WebCaption objVQTDTLM_USECURITY_CODE2 = new WebCaption();
		private WebCaption objVQTDTLM_USECURITY_CODE3 = new WebCaption();
		private WebCaption objVQTDTLM_USECURITY_CODE4 = new WebCaption();
		private WebCaption objVQTDTLM_USECURITY_CODE5 = new WebCaption();
		private WebCaption objVQTDTLM_USECURITY_CODE6 = new WebCaption();

		/// <summary>
		/// Audit captions for the add date and user, filled from the entity by getValue.
		/// </summary>
		private WebCaption objVQTDTLM_UZADD_DATE = new WebCaption();
		private WebCaption objVQTDTLM_UZADD_USER = new WebCaption();
		
		/// <summary>
		/// Audit captions for the change date and user, shown under the same permission check as
		/// the security codes.
		/// </summary>
		private WebCaption objVQTDTLM_UZCHG_DATE = new WebCaption();
		private WebCaption objVQTDTLM_UZCHG_USER = new WebCaption();
		
		/// <summary>
		/// USECURITY_RIGHT is filled by getValue. USTAGE_CODE is filled by Render from the current
		/// view stage.
		/// </summary>
		private WebCaption objVQTDTLM_USECURITY_RIGHT = new WebCaption();
		private WebCaption objVQTDTLM_USTAGE_CODE = new WebCaption();
		
		/// <summary>
		/// Hidden box added to the form in OnInit with STATUS_CODE "HIDDEN". Neither setValue nor
		/// getValue touches its value.
		/// </summary>
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		/// <summary>
		/// Caption whose text is set to the screen code in OnInit. It is added through AuthObject
		/// whatever the permission result.
		/// </summary>
		private WebCaption objVQTDTLM_XUID_CODE = new WebCaption();

		/// <summary>
		/// Collects the controls built from custom-field definitions in OnInit, in the same order
		/// they are added to the form.
		/// </summary>
		private List<AComponent> _ZZCDFElect = new List<AComponent>();

		/// <summary>
		/// Entity shared by setValue, getValue and Render. Replacing it through the Entity property
		/// changes what all three use.
		/// </summary>
		private UID02802BE _UID02802BEntity = new UID02802BE();

		/// <summary>
		/// Fixed input controls. Each Brw field is a pick-list browser that OnInit attaches to the
		/// text box declared just before it.
		/// </summary>
		private WebTextBox objVQTDTLM_VQT_NO = new WebTextBox();
		private WebBrowser objVQTDTLM_VQT_NOBrw = new WebBrowser();
		private WebTextBox objVQTDTLM_VQT_DT = new WebTextBox();
		private WebDigitBox objVQTDTLM_SERIAL_NO = new WebDigitBox();
		private WebCheckBox objVQTDTLM_PRIM_VQT = new WebCheckBox();
		private WebTextBox objVARIABLE_VEN_CODE = new WebTextBox();
		private WebBrowser objVARIABLE_VEN_CODEBrw = new WebBrowser();
		private WebTextBox objVARIABLE_VEN_NAME01 = new WebTextBox();
		private WebTextBox objVQTDTLM_ITEM_NO = new WebTextBox();
		private WebBrowser objVQTDTLM_ITEM_NOBrw = new WebBrowser();
		private WebTextBox objVARIABLE_ITEM_NAME01 = new WebTextBox();
		private WebTextBox objVQTDTLM_UOM_CODE = new WebTextBox();
		private WebBrowser objVQTDTLM_UOM_CODEBrw = new WebBrowser();
		private WebTextBox objVARIABLE_ITEM_NAME02 = new WebTextBox();
		private WebTextBox objVQTDTLM_VEN_ITEM_NO = new WebTextBox();
		private WebTextBox objVQTDTLM_VEN_ITEM_NAME01 = new WebTextBox();
		private WebFloatBox objVQTDTLM_VQT_QTY = new WebFloatBox();
		private WebFloatBox objVQTDTLM_VQT_UNIT_PRICE = new WebFloatBox();
		private WebTextBox objVQTDTLM_UOM_VQT = new WebTextBox();
		private WebBrowser objVQTDTLM_UOM_VQTBrw = new WebBrowser();
		private WebFloatBox objVQTDTLM_VQT_REQ_QTY = new WebFloatBox();
		private WebTextBox objVARIABLE_CCY_CODE = new WebTextBox();
		private WebFloatBox objVQTDTLM_UOM_XCHG = new WebFloatBox();
		private WebMemoBox objVQTDTLM_VQT_DT_RMKS = new WebMemoBox();
		private WebCheckBox objVQTDTLM_UPDATE_VEN_ITEM = new WebCheckBox();
		private WebFloatBox objVQTDTLM_LEAD_TM = new WebFloatBox();
		private WebFloatBox objVQTDTLM_MIN_ORD = new WebFloatBox();
		private WebFloatBox objVQTDTLM_PKG_ORD = new WebFloatBox();

		public UID02802BV()
		{
		}

		/// <summary>
		/// Reads each editable control's Text through the converter into the matching entity field.
		/// The security and audit fields are not read here, so they keep whatever the entity
		/// already held. It depends on OnInit having loaded _STATUS_DATA.
		/// </summary>
		public void setValue()
		{
			_UID02802BEntity.VQT_NO = _Convert.ToString(objVQTDTLM_VQT_NO.Text);
			_UID02802BEntity.VQT_DT = _Convert.ToString(objVQTDTLM_VQT_DT.Text);

			// On a first request (IsPostBack empty), a non-empty lnk_VQTDTLM_VQT_DT request value
			// replaces the box value. For example, a first load with lnk_VQTDTLM_VQT_DT=X leaves
			// VQT_DT as X. On postbacks the box text stands.
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				if (ZZGeneral.XRequest("lnk_VQTDTLM_VQT_DT") != "")
				{
					_UID02802BEntity.VQT_DT = ZZGeneral.XRequest("lnk_VQTDTLM_VQT_DT");
				}
			}
			// SERIAL_NO goes through ToInt, the check boxes through ToBoolean and the float boxes
			// through ToDecimal, so what blank or malformed text yields depends on XConvert.
			_UID02802BEntity.SERIAL_NO = _Convert.ToInt(objVQTDTLM_SERIAL_NO.Text);
			_UID02802BEntity.PRIM_VQT = _Convert.ToBoolean(objVQTDTLM_PRIM_VQT.Text);
			_UID02802BEntity.VEN_CODE = _Convert.ToString(objVARIABLE_VEN_CODE.Text);
			_UID02802BEntity.VEN_NAME01 = _Convert.ToString(objVARIABLE_VEN_NAME01.Text);
			_UID02802BEntity.ITEM_NO = _Convert.ToString(objVQTDTLM_ITEM_NO.Text);
			_UID02802BEntity.ITEM_NAME01 = _Convert.ToString(objVARIABLE_ITEM_NAME01.Text);
			_UID02802BEntity.UOM_CODE = _Convert.ToString(objVQTDTLM_UOM_CODE.Text);
			_UID02802BEntity.ITEM_NAME02 = _Convert.ToString(objVARIABLE_ITEM_NAME02.Text);
			_UID02802BEntity.VEN_ITEM_NO = _Convert.ToString(objVQTDTLM_VEN_ITEM_NO.Text);
			_UID02802BEntity.VEN_ITEM_NAME01 = _Convert.ToString(objVQTDTLM_VEN_ITEM_NAME01.Text);
			_UID02802BEntity.VQT_QTY = _Convert.ToDecimal(objVQTDTLM_VQT_QTY.Text);
			_UID02802BEntity.VQT_UNIT_PRICE = _Convert.ToDecimal(objVQTDTLM_VQT_UNIT_PRICE.Text);
			_UID02802BEntity.UOM_VQT = _Convert.ToString(objVQTDTLM_UOM_VQT.Text);
			_UID02802BEntity.VQT_REQ_QTY = _Convert.ToDecimal(objVQTDTLM_VQT_REQ_QTY.Text);
			_UID02802BEntity.CCY_CODE = _Convert.ToString(objVARIABLE_CCY_CODE.Text);
			_UID02802BEntity.UOM_XCHG = _Convert.ToDecimal(objVQTDTLM_UOM_XCHG.Text);
			_UID02802BEntity.VQT_DT_RMKS = _Convert.ToString(objVQTDTLM_VQT_DT_RMKS.Text);
			_UID02802BEntity.UPDATE_VEN_ITEM = _Convert.ToBoolean(objVQTDTLM_UPDATE_VEN_ITEM.Text);
			_UID02802BEntity.LEAD_TM = _Convert.ToDecimal(objVQTDTLM_LEAD_TM.Text);
			_UID02802BEntity.MIN_ORD = _Convert.ToDecimal(objVQTDTLM_MIN_ORD.Text);
			_UID02802BEntity.PKG_ORD = _Convert.ToDecimal(objVQTDTLM_PKG_ORD.Text);

		}
		
		/// <summary>
		/// Writes entity values back into the controls and publishes VQT_DT under this screen's
		/// code as XVQT_DT, so it can be read from the shared panel store.
		/// </summary>
		public void getValue()
		{
			objWebPanels[UID_CODE,"XVQT_DT"] = _Convert.ToString(_UID02802BEntity.VQT_DT);
			objVQTDTLM_VQT_NO.Text = _Convert.ToString(_UID02802BEntity.VQT_NO);
			objVQTDTLM_VQT_DT.Text = _Convert.ToString(_UID02802BEntity.VQT_DT);
			objVQTDTLM_SERIAL_NO.Text = _Convert.ToString(_UID02802BEntity.SERIAL_NO);
			objVQTDTLM_PRIM_VQT.Text = _Convert.ToString(_UID02802BEntity.PRIM_VQT);
			objVARIABLE_VEN_CODE.Text = _Convert.ToString(_UID02802BEntity.VEN_CODE);
			objVARIABLE_VEN_NAME01.Text = _Convert.ToString(_UID02802BEntity.VEN_NAME01);
			objVQTDTLM_ITEM_NO.Text = _Convert.ToString(_UID02802BEntity.ITEM_NO);
			objVARIABLE_ITEM_NAME01.Text = _Convert.ToString(_UID02802BEntity.ITEM_NAME01);
			objVQTDTLM_UOM_CODE.Text = _Convert.ToString(_UID02802BEntity.UOM_CODE);
			objVARIABLE_ITEM_NAME02.Text = _Convert.ToString(_UID02802BEntity.ITEM_NAME02);
			objVQTDTLM_VEN_ITEM_NO.Text = _Convert.ToString(_UID02802BEntity.VEN_ITEM_NO);
			objVQTDTLM_VEN_ITEM_NAME01.Text = _Convert.ToString(_UID02802BEntity.VEN_ITEM_NAME01);
			objVQTDTLM_VQT_QTY.Text = _Convert.ToString(_UID02802BEntity.VQT_QTY);
			objVQTDTLM_VQT_UNIT_PRICE.Text = _Convert.ToString(_UID02802BEntity.VQT_UNIT_PRICE);
			objVQTDTLM_UOM_VQT.Text = _Convert.ToString(_UID02802BEntity.UOM_VQT);
			objVQTDTLM_VQT_REQ_QTY.Text = _Convert.ToString(_UID02802BEntity.VQT_REQ_QTY);
			objVARIABLE_CCY_CODE.Text = _Convert.ToString(_UID02802BEntity.CCY_CODE);
			objVQTDTLM_UOM_XCHG.Text = _Convert.ToString(_UID02802BEntity.UOM_XCHG);
			objVQTDTLM_VQT_DT_RMKS.Text = _Convert.ToString(_UID02802BEntity.VQT_DT_RMKS);
			objVQTDTLM_UPDATE_VEN_ITEM.Text = _Convert.ToString(_UID02802BEntity.UPDATE_VEN_ITEM);
			objVQTDTLM_LEAD_TM.Text = _Convert.ToString(_UID02802BEntity.LEAD_TM);
			objVQTDTLM_MIN_ORD.Text = _Convert.ToString(_UID02802BEntity.MIN_ORD);
			objVQTDTLM_PKG_ORD.Text = _Convert.ToString(_UID02802BEntity.PKG_ORD);
			// The security and audit captions take the entity values directly rather than through
			// the converter. USECURITY_RIGHT is turned to text with ToString.
			objVQTDTLM_USECURITY_CODE1.Text = _UID02802BEntity.USECURITY_CODE1;
			objVQTDTLM_USECURITY_CODE2.Text = _UID02802BEntity.USECURITY_CODE2;
			objVQTDTLM_USECURITY_CODE3.Text = _UID02802BEntity.USECURITY_CODE3;
			objVQTDTLM_USECURITY_CODE4.Text = _UID02802BEntity.USECURITY_CODE4;
			objVQTDTLM_USECURITY_CODE5.Text = _UID02802BEntity.USECURITY_CODE5;
			objVQTDTLM_USECURITY_CODE6.Text = _UID02802BEntity.USECURITY_CODE6;
			objVQTDTLM_USECURITY_RIGHT.Text = _UID02802BEntity.USECURITY_RIGHT.ToString();
			objVQTDTLM_UZADD_DATE.Text = _UID02802BEntity.UZADD_DATE;
			objVQTDTLM_UZADD_USER.Text = _UID02802BEntity.UZADD_USER;
			objVQTDTLM_UZCHG_DATE.Text = _UID02802BEntity.UZCHG_DATE;
			objVQTDTLM_UZCHG_USER.Text = _UID02802BEntity.UZCHG_USER;

		}

		/// <summary>
		/// Sets up all state for the request, in this order: status map, Trans, live-session
		/// values, captions, panels, lookup, fixed controls, custom-field controls,
		/// permission-gated captions, dependencies, grid, and window initialisation. It must run
		/// once before setValue, getValue or Render.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			UID_CODE="UID02802B";
			DbName = ZZGeneral.DbName();
			
			// The status map has to be loaded from the request before any entry below is read or
			// written.
			_STATUS_DATA.OnInit(objHttpContext);
			
			// Seeds the screen and query codes into the status map so framework parts reading the
			// map see this screen.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02802B";

			// Copies event and view state from the status map into this object's properties. A
			// later read of these properties reflects the request, not any earlier assignment.
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];

			// Trans is created here because every helper configured below is given this same
			// instance.
			Trans = new StreamContext(DbName);
			
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
			
			// The shared live manager gets DbName before the lookup. LOGON_ID from this block is
			// what the SECURITY_CODE permission check uses later.
			XLiveManagement objZZLiveManagement = XLiveManagement.getInstance();
			objZZLiveManagement.DbName = DbName;
			ZZLOGON_ID = objZZLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			
			// The language comes from the status map first. Only an empty value falls back to the
			// live-session block.
			if (LOGON_LANG == "")
			{
				LOGON_LANG = objZZLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}

			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;

			// Replaces the caption helper built at field initialisation. LoadCaption runs further
			// down, before the first Caption lookup.
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;

			_DocsPermission.Trans = Trans;

			// dbTab builds the panel set for this screen. Assigning its Panels discards any
			// instance set through ZZPanels before OnInit.
			dbTab objdbTab = new dbTab();
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans = Trans;
			
			objdbTab.Create();
			objWebPanels = objdbTab.Panels;

			oWindow.AddPanels(objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;

			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans = Trans;

			_Captions.LoadCaption();
			
			// Quick-search option list. It starts with status VIEW and is filled with column
			// choices below.
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			
			// The ZZLOOKUP_ANY_COLUMN setting, read with default "YES", decides whether an "any
			// column" choice is listed first. When it is added, the option list's STATUS_CODE and
			// VIEW_STAGEU_CODE become "HIDDEN".
			bool  IsLAC = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN","YES");
			if (IsLAC)
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE="HIDDEN";
			}
			
			// These eight column keys are the same ones Render joins into the any-column list, so
			// both places must change together.
			_WebOption.Add("VQTDTLM.VQT_NO",_Captions.Caption(UID_CODE, "lbl_VQT_NO"));
			_WebOption.Add("VQTDTLM.VQT_DT",_Captions.Caption(UID_CODE, "lbl_VQT_DT"));
			_WebOption.Add("VQTDTLM.ITEM_NO",_Captions.Caption(UID_CODE, "lbl_ITEM_NO"));
			_WebOption.Add("VQTDTLM.UOM_CODE",_Captions.Caption(UID_CODE, "lbl_UOM_CODE"));
			_WebOption.Add("VQTDTLM.VEN_ITEM_NO",_Captions.Caption(UID_CODE, "lbl_VEN_ITEM_NO"));
			_WebOption.Add("VQTDTLM.VEN_ITEM_NAME01",_Captions.Caption(UID_CODE, "lbl_VEN_ITEM_NAME01"));
			_WebOption.Add("VQTDTLM.UOM_VQT",_Captions.Caption(UID_CODE, "lbl_UOM_VQT"));
			_WebOption.Add("VQTDTLM.VQT_DT_RMKS",_Captions.Caption(UID_CODE, "lbl_VQT_DT_RMKS"));

			// The lookup is tied to the option list, so its text and the chosen option are read
			// together in Render.
			_WebLookup.UGET_CODE = "QDD02802B";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			
			oWindow.AddLookUp(_WebLookup);

			XOption objXOption = new XOption();
			objXOption.UID_CODE = UID_CODE;
			objXOption.Trans = Trans;

			// Dependency rules are processed only after every control has been added, near the end
			// of OnInit.
			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;

			// Custom-field definitions are processed after the fixed controls, so their controls
			// are appended to the form after them.
			ZZCDF objZZCDF = new ZZCDF();
			objZZCDF.UID_CODE = UID_CODE;
			objZZCDF.Trans = Trans;

			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
			
			// Every fixed control follows this pattern: a Txt_-prefixed name, a field length,
			// decimal places, a STATUS_CODE, a Compulsory flag, a caption keyed as lbl_ plus the
			// column, spans, an Index, line flags, and finally AddObject.
			objVQTDTLM_VQT_NO.Name = "Txt_VQTDTLM_VQT_NO";
			objVQTDTLM_VQT_NO.OnBlurEvents = "";
			objVQTDTLM_VQT_NO.Length = 12;
			objVQTDTLM_VQT_NO.Height = 0;
			objVQTDTLM_VQT_NO.Decimal_Point = 0;
			objVQTDTLM_VQT_NO.STATUS_CODE = "";
			objVQTDTLM_VQT_NO.Compulsory = false;
			objVQTDTLM_VQT_NO.Caption = _Captions.Caption(UID_CODE, "lbl_VQT_NO");
			objVQTDTLM_VQT_NO.COLSPAN = 1;
			objVQTDTLM_VQT_NO.ROWSPAN = 1;
			objVQTDTLM_VQT_NO.Index = 102000;
			objVQTDTLM_VQT_NO.NEW_LINE = true;
			objVQTDTLM_VQT_NO.NEW_CELL = true;
			objVQTDTLM_VQT_NO.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_VQT_NO);
			
			// A browser is attached to the box, and its UGET_CODE and ACTIVE_FIELD configure the
			// pick list.
			objVQTDTLM_VQT_NO.Browser = objVQTDTLM_VQT_NOBrw;
			
			objVQTDTLM_VQT_NOBrw.UGET_CODE = "UGET0013A";
			objVQTDTLM_VQT_NOBrw.Data_Viewer = "";
			objVQTDTLM_VQT_NOBrw.ACTIVE_FIELD = ".";
			objVQTDTLM_VQT_NO.OnBlurEvents = "RefreshData('UGET0013A','XREF','Txt_VQTDTLM_VQT_NO');";
			// This assignment replaces the one on the previous line, so the VIEW refresh is the
			// blur handler that remains.
			objVQTDTLM_VQT_NO.OnBlurEvents = "RefreshData('UGET0013A','VIEW','Txt_VQTDTLM_VQT_NO');";
			objVQTDTLM_VQT_NO.UGET_CODE = "UGET0013A";
			
			
			objVQTDTLM_VQT_DT.Name = "Txt_VQTDTLM_VQT_DT";
			objVQTDTLM_VQT_DT.OnBlurEvents = "";
			objVQTDTLM_VQT_DT.Length = 16;
			objVQTDTLM_VQT_DT.Height = 0;
			objVQTDTLM_VQT_DT.Decimal_Point = 0;
			// The date box is hidden, yet its value still passes through setValue and getValue and
			// is published as XVQT_DT.
			objVQTDTLM_VQT_DT.STATUS_CODE = "HIDDEN";
			objVQTDTLM_VQT_DT.Compulsory = false;
			objVQTDTLM_VQT_DT.Caption = _Captions.Caption(UID_CODE, "lbl_VQT_DT");
			objVQTDTLM_VQT_DT.COLSPAN = 1;
			objVQTDTLM_VQT_DT.ROWSPAN = 1;
			objVQTDTLM_VQT_DT.Index = 103000;
			objVQTDTLM_VQT_DT.NEW_LINE = false;
			objVQTDTLM_VQT_DT.NEW_CELL = true;
			objVQTDTLM_VQT_DT.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_VQT_DT);
			
			
			// Digit box five characters long with no decimals. setValue reads it with ToInt.
			objVQTDTLM_SERIAL_NO.Name = "Txt_VQTDTLM_SERIAL_NO";
			objVQTDTLM_SERIAL_NO.OnBlurEvents = "";
			objVQTDTLM_SERIAL_NO.Length = 5;
			objVQTDTLM_SERIAL_NO.Height = 0;
			objVQTDTLM_SERIAL_NO.Decimal_Point = 0;
			objVQTDTLM_SERIAL_NO.STATUS_CODE = "";
			objVQTDTLM_SERIAL_NO.Compulsory = false;
			objVQTDTLM_SERIAL_NO.Caption = _Captions.Caption(UID_CODE, "lbl_SERIAL_NO");
			objVQTDTLM_SERIAL_NO.COLSPAN = 1;
			objVQTDTLM_SERIAL_NO.ROWSPAN = 1;
			objVQTDTLM_SERIAL_NO.Index = 104000;
			objVQTDTLM_SERIAL_NO.NEW_LINE = false;
			objVQTDTLM_SERIAL_NO.NEW_CELL = true;
			objVQTDTLM_SERIAL_NO.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_SERIAL_NO);
			
			
			objVQTDTLM_PRIM_VQT.Name = "Txt_VQTDTLM_PRIM_VQT";
			objVQTDTLM_PRIM_VQT.OnBlurEvents = "";
			objVQTDTLM_PRIM_VQT.Length = 0;
			objVQTDTLM_PRIM_VQT.Height = 0;
			objVQTDTLM_PRIM_VQT.Decimal_Point = 0;
			objVQTDTLM_PRIM_VQT.STATUS_CODE = "ADDNEW,UPDATE";
			objVQTDTLM_PRIM_VQT.Compulsory = false;
			objVQTDTLM_PRIM_VQT.Caption = _Captions.Caption(UID_CODE, "lbl_PRIM_VQT");
			objVQTDTLM_PRIM_VQT.COLSPAN = 1;
			objVQTDTLM_PRIM_VQT.ROWSPAN = 1;
			objVQTDTLM_PRIM_VQT.Index = 105000;
			objVQTDTLM_PRIM_VQT.NEW_LINE = false;
			objVQTDTLM_PRIM_VQT.NEW_CELL = true;
			objVQTDTLM_PRIM_VQT.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_PRIM_VQT);
			
			
			objVARIABLE_VEN_CODE.Name = "Txt_VARIABLE_VEN_CODE";
			objVARIABLE_VEN_CODE.OnBlurEvents = "";
			objVARIABLE_VEN_CODE.Length = 8;
			objVARIABLE_VEN_CODE.Height = 0;
			objVARIABLE_VEN_CODE.Decimal_Point = 0;
			objVARIABLE_VEN_CODE.STATUS_CODE = "";
			objVARIABLE_VEN_CODE.Compulsory = false;
			objVARIABLE_VEN_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_VEN_CODE");
			objVARIABLE_VEN_CODE.COLSPAN = 1;
			objVARIABLE_VEN_CODE.ROWSPAN = 1;
			objVARIABLE_VEN_CODE.Index = 106000;
			objVARIABLE_VEN_CODE.NEW_LINE = true;
			objVARIABLE_VEN_CODE.NEW_CELL = true;
			objVARIABLE_VEN_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_VEN_CODE);
			
			// The vendor code browser is bound to VENRTBM.VEN_CODE. As with the quote number, the
			// second OnBlurEvents assignment leaves only the VIEW refresh.
			objVARIABLE_VEN_CODE.Browser = objVARIABLE_VEN_CODEBrw;
			
			objVARIABLE_VEN_CODEBrw.UGET_CODE = "UGET0014A";
			objVARIABLE_VEN_CODEBrw.Data_Viewer = "";
			objVARIABLE_VEN_CODEBrw.ACTIVE_FIELD = "VENRTBM.VEN_CODE";
			objVARIABLE_VEN_CODE.OnBlurEvents = "RefreshData('UGET0014A','XREF','Txt_VARIABLE_VEN_CODE');";
			objVARIABLE_VEN_CODE.OnBlurEvents = "RefreshData('UGET0014A','VIEW','Txt_VARIABLE_VEN_CODE');";
			objVARIABLE_VEN_CODE.UGET_CODE = "UGET0014A";
			
			
			objVARIABLE_VEN_NAME01.Name = "Txt_VARIABLE_VEN_NAME01";
			objVARIABLE_VEN_NAME01.OnBlurEvents = "";
			objVARIABLE_VEN_NAME01.Length = 40;
			objVARIABLE_VEN_NAME01.Height = 0;
			objVARIABLE_VEN_NAME01.Decimal_Point = 0;
			objVARIABLE_VEN_NAME01.STATUS_CODE = "";
			objVARIABLE_VEN_NAME01.Compulsory = false;
			objVARIABLE_VEN_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_VEN_NAME01");
			// The name fields use COLSPAN 4, while the code and quantity fields use 1.
			objVARIABLE_VEN_NAME01.COLSPAN = 4;
			objVARIABLE_VEN_NAME01.ROWSPAN = 1;
			objVARIABLE_VEN_NAME01.Index = 107000;
			objVARIABLE_VEN_NAME01.NEW_LINE = false;
			objVARIABLE_VEN_NAME01.NEW_CELL = true;
			objVARIABLE_VEN_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_VEN_NAME01);
			
			
			objVQTDTLM_ITEM_NO.Name = "Txt_VQTDTLM_ITEM_NO";
			objVQTDTLM_ITEM_NO.OnBlurEvents = "";
			objVQTDTLM_ITEM_NO.Length = 18;
			objVQTDTLM_ITEM_NO.Height = 0;
			objVQTDTLM_ITEM_NO.Decimal_Point = 0;
			objVQTDTLM_ITEM_NO.STATUS_CODE = "ADDNEW,UPDATE";
			// ITEM_NO, VQT_QTY and VQT_UNIT_PRICE are the only fixed controls marked Compulsory.
			objVQTDTLM_ITEM_NO.Compulsory = true;
			objVQTDTLM_ITEM_NO.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NO");
			objVQTDTLM_ITEM_NO.COLSPAN = 1;
			objVQTDTLM_ITEM_NO.ROWSPAN = 1;
			objVQTDTLM_ITEM_NO.Index = 108000;
			objVQTDTLM_ITEM_NO.NEW_LINE = true;
			objVQTDTLM_ITEM_NO.NEW_CELL = true;
			objVQTDTLM_ITEM_NO.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_ITEM_NO);
			
			// The item browser is bound to PARTBLM.ITEM_NO. Of the two blur assignments that
			// follow, only the second, the VIEW refresh, remains.
			objVQTDTLM_ITEM_NO.Browser = objVQTDTLM_ITEM_NOBrw;
			
			objVQTDTLM_ITEM_NOBrw.UGET_CODE = "BXD20080A";
			objVQTDTLM_ITEM_NOBrw.Data_Viewer = "";
			objVQTDTLM_ITEM_NOBrw.ACTIVE_FIELD = "PARTBLM.ITEM_NO";
			objVQTDTLM_ITEM_NO.OnBlurEvents = "RefreshData('BXD20080A','XREF','Txt_VQTDTLM_ITEM_NO');";
			objVQTDTLM_ITEM_NO.OnBlurEvents = "RefreshData('BXD20081A','VIEW','Txt_VQTDTLM_ITEM_NO');";
			objVQTDTLM_ITEM_NO.UGET_CODE = "BXD20080A";
			
			
			objVARIABLE_ITEM_NAME01.Name = "Txt_VARIABLE_ITEM_NAME01";
			objVARIABLE_ITEM_NAME01.OnBlurEvents = "";
			objVARIABLE_ITEM_NAME01.Length = 40;
			objVARIABLE_ITEM_NAME01.Height = 0;
			objVARIABLE_ITEM_NAME01.Decimal_Point = 0;
			objVARIABLE_ITEM_NAME01.STATUS_CODE = "";
			objVARIABLE_ITEM_NAME01.Compulsory = false;
			objVARIABLE_ITEM_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME01");
			objVARIABLE_ITEM_NAME01.COLSPAN = 4;
			objVARIABLE_ITEM_NAME01.ROWSPAN = 1;
			objVARIABLE_ITEM_NAME01.Index = 109000;
			objVARIABLE_ITEM_NAME01.NEW_LINE = false;
			objVARIABLE_ITEM_NAME01.NEW_CELL = true;
			objVARIABLE_ITEM_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ITEM_NAME01);
			
			
			objVQTDTLM_UOM_CODE.Name = "Txt_VQTDTLM_UOM_CODE";
			objVQTDTLM_UOM_CODE.OnBlurEvents = "";
			objVQTDTLM_UOM_CODE.Length = 6;
			objVQTDTLM_UOM_CODE.Height = 0;
			objVQTDTLM_UOM_CODE.Decimal_Point = 0;
			objVQTDTLM_UOM_CODE.STATUS_CODE = "";
			objVQTDTLM_UOM_CODE.Compulsory = false;
			objVQTDTLM_UOM_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UOM_CODE");
			objVQTDTLM_UOM_CODE.COLSPAN = 1;
			objVQTDTLM_UOM_CODE.ROWSPAN = 1;
			objVQTDTLM_UOM_CODE.Index = 110000;
			objVQTDTLM_UOM_CODE.NEW_LINE = true;
			objVQTDTLM_UOM_CODE.NEW_CELL = true;
			objVQTDTLM_UOM_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_UOM_CODE);
			
			objVQTDTLM_UOM_CODE.Browser = objVQTDTLM_UOM_CODEBrw;
			
			// Both unit boxes share the UOM_CODE pick list bound to UOMTBLM.UOM_CODE, and each
			// gets a single XREF refresh on blur.
			objVQTDTLM_UOM_CODEBrw.UGET_CODE = "UOM_CODE";
			objVQTDTLM_UOM_CODEBrw.Data_Viewer = "";
			objVQTDTLM_UOM_CODEBrw.ACTIVE_FIELD = "UOMTBLM.UOM_CODE";
			objVQTDTLM_UOM_CODE.OnBlurEvents = "RefreshData('UOM_CODE','XREF','Txt_VQTDTLM_UOM_CODE');";
			objVQTDTLM_UOM_CODE.UGET_CODE = "UOM_CODE";
			
			
			objVARIABLE_ITEM_NAME02.Name = "Txt_VARIABLE_ITEM_NAME02";
			objVARIABLE_ITEM_NAME02.OnBlurEvents = "";
			objVARIABLE_ITEM_NAME02.Length = 40;
			objVARIABLE_ITEM_NAME02.Height = 0;
			objVARIABLE_ITEM_NAME02.Decimal_Point = 0;
			objVARIABLE_ITEM_NAME02.STATUS_CODE = "";
			objVARIABLE_ITEM_NAME02.Compulsory = false;
			objVARIABLE_ITEM_NAME02.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME02");
			objVARIABLE_ITEM_NAME02.COLSPAN = 4;
			objVARIABLE_ITEM_NAME02.ROWSPAN = 1;
			objVARIABLE_ITEM_NAME02.Index = 111000;
			objVARIABLE_ITEM_NAME02.NEW_LINE = false;
			objVARIABLE_ITEM_NAME02.NEW_CELL = true;
			objVARIABLE_ITEM_NAME02.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ITEM_NAME02);
			
			
			objVQTDTLM_VEN_ITEM_NO.Name = "Txt_VQTDTLM_VEN_ITEM_NO";
			objVQTDTLM_VEN_ITEM_NO.OnBlurEvents = "";
			objVQTDTLM_VEN_ITEM_NO.Length = 25;
			objVQTDTLM_VEN_ITEM_NO.Height = 0;
			objVQTDTLM_VEN_ITEM_NO.Decimal_Point = 0;
			objVQTDTLM_VEN_ITEM_NO.STATUS_CODE = "ADDNEW,UPDATE";
			objVQTDTLM_VEN_ITEM_NO.Compulsory = false;
			objVQTDTLM_VEN_ITEM_NO.Caption = _Captions.Caption(UID_CODE, "lbl_VEN_ITEM_NO");
			objVQTDTLM_VEN_ITEM_NO.COLSPAN = 1;
			objVQTDTLM_VEN_ITEM_NO.ROWSPAN = 1;
			objVQTDTLM_VEN_ITEM_NO.Index = 112000;
			objVQTDTLM_VEN_ITEM_NO.NEW_LINE = true;
			objVQTDTLM_VEN_ITEM_NO.NEW_CELL = true;
			objVQTDTLM_VEN_ITEM_NO.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_VEN_ITEM_NO);
			
			
			objVQTDTLM_VEN_ITEM_NAME01.Name = "Txt_VQTDTLM_VEN_ITEM_NAME01";
			objVQTDTLM_VEN_ITEM_NAME01.OnBlurEvents = "";
			objVQTDTLM_VEN_ITEM_NAME01.Length = 40;
			objVQTDTLM_VEN_ITEM_NAME01.Height = 0;
			objVQTDTLM_VEN_ITEM_NAME01.Decimal_Point = 0;
			objVQTDTLM_VEN_ITEM_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
			objVQTDTLM_VEN_ITEM_NAME01.Compulsory = false;
			objVQTDTLM_VEN_ITEM_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_VEN_ITEM_NAME01");
			objVQTDTLM_VEN_ITEM_NAME01.COLSPAN = 4;
			objVQTDTLM_VEN_ITEM_NAME01.ROWSPAN = 1;
			objVQTDTLM_VEN_ITEM_NAME01.Index = 113000;
			objVQTDTLM_VEN_ITEM_NAME01.NEW_LINE = false;
			objVQTDTLM_VEN_ITEM_NAME01.NEW_CELL = true;
			objVQTDTLM_VEN_ITEM_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_VEN_ITEM_NAME01);
			
			
			objVQTDTLM_VQT_QTY.Name = "Txt_VQTDTLM_VQT_QTY";
			objVQTDTLM_VQT_QTY.OnBlurEvents = "";
			objVQTDTLM_VQT_QTY.Length = 18;
			objVQTDTLM_VQT_QTY.Height = 0;
			// Quantities carry 2 decimal places, the unit price 4, and UOM_XCHG 5 within a length
			// of 15.
			objVQTDTLM_VQT_QTY.Decimal_Point = 2;
			objVQTDTLM_VQT_QTY.STATUS_CODE = "ADDNEW,UPDATE";
			objVQTDTLM_VQT_QTY.Compulsory = true;
			objVQTDTLM_VQT_QTY.Caption = _Captions.Caption(UID_CODE, "lbl_VQT_QTY");
			objVQTDTLM_VQT_QTY.COLSPAN = 1;
			objVQTDTLM_VQT_QTY.ROWSPAN = 1;
			objVQTDTLM_VQT_QTY.Index = 114000;
			objVQTDTLM_VQT_QTY.NEW_LINE = true;
			objVQTDTLM_VQT_QTY.NEW_CELL = true;
			objVQTDTLM_VQT_QTY.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_VQT_QTY);
			
			
			objVQTDTLM_VQT_UNIT_PRICE.Name = "Txt_VQTDTLM_VQT_UNIT_PRICE";
			objVQTDTLM_VQT_UNIT_PRICE.OnBlurEvents = "";
			objVQTDTLM_VQT_UNIT_PRICE.Length = 18;
			objVQTDTLM_VQT_UNIT_PRICE.Height = 0;
			objVQTDTLM_VQT_UNIT_PRICE.Decimal_Point = 4;
			objVQTDTLM_VQT_UNIT_PRICE.STATUS_CODE = "ADDNEW,UPDATE";
			objVQTDTLM_VQT_UNIT_PRICE.Compulsory = true;
			objVQTDTLM_VQT_UNIT_PRICE.Caption = _Captions.Caption(UID_CODE, "lbl_VQT_UNIT_PRICE");
			objVQTDTLM_VQT_UNIT_PRICE.COLSPAN = 1;
			objVQTDTLM_VQT_UNIT_PRICE.ROWSPAN = 1;
			objVQTDTLM_VQT_UNIT_PRICE.Index = 115000;
			objVQTDTLM_VQT_UNIT_PRICE.NEW_LINE = false;
			objVQTDTLM_VQT_UNIT_PRICE.NEW_CELL = true;
			objVQTDTLM_VQT_UNIT_PRICE.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_VQT_UNIT_PRICE);
			
			
			objVQTDTLM_UOM_VQT.Name = "Txt_VQTDTLM_UOM_VQT";
			objVQTDTLM_UOM_VQT.OnBlurEvents = "";
			objVQTDTLM_UOM_VQT.Length = 6;
			objVQTDTLM_UOM_VQT.Height = 0;
			objVQTDTLM_UOM_VQT.Decimal_Point = 0;
			objVQTDTLM_UOM_VQT.STATUS_CODE = "ADDNEW,UPDATE";
			objVQTDTLM_UOM_VQT.Compulsory = false;
			objVQTDTLM_UOM_VQT.Caption = _Captions.Caption(UID_CODE, "lbl_UOM_VQT");
			objVQTDTLM_UOM_VQT.COLSPAN = 1;
			objVQTDTLM_UOM_VQT.ROWSPAN = 1;
			objVQTDTLM_UOM_VQT.Index = 116000;
			objVQTDTLM_UOM_VQT.NEW_LINE = false;
			objVQTDTLM_UOM_VQT.NEW_CELL = true;
			objVQTDTLM_UOM_VQT.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_UOM_VQT);
			
			objVQTDTLM_UOM_VQT.Browser = objVQTDTLM_UOM_VQTBrw;
			
			objVQTDTLM_UOM_VQTBrw.UGET_CODE = "UOM_CODE";
			objVQTDTLM_UOM_VQTBrw.Data_Viewer = "";
			objVQTDTLM_UOM_VQTBrw.ACTIVE_FIELD = "UOMTBLM.UOM_CODE";
			objVQTDTLM_UOM_VQT.OnBlurEvents = "RefreshData('UOM_CODE','XREF','Txt_VQTDTLM_UOM_VQT');";
			objVQTDTLM_UOM_VQT.UGET_CODE = "UOM_CODE";
			
			
			objVQTDTLM_VQT_REQ_QTY.Name = "Txt_VQTDTLM_VQT_REQ_QTY";
			objVQTDTLM_VQT_REQ_QTY.OnBlurEvents = "";
			objVQTDTLM_VQT_REQ_QTY.Length = 18;
			objVQTDTLM_VQT_REQ_QTY.Height = 0;
			objVQTDTLM_VQT_REQ_QTY.Decimal_Point = 2;
			objVQTDTLM_VQT_REQ_QTY.STATUS_CODE = "";
			objVQTDTLM_VQT_REQ_QTY.Compulsory = false;
			objVQTDTLM_VQT_REQ_QTY.Caption = _Captions.Caption(UID_CODE, "lbl_VQT_REQ_QTY");
			objVQTDTLM_VQT_REQ_QTY.COLSPAN = 1;
			objVQTDTLM_VQT_REQ_QTY.ROWSPAN = 1;
			objVQTDTLM_VQT_REQ_QTY.Index = 117000;
			objVQTDTLM_VQT_REQ_QTY.NEW_LINE = true;
			objVQTDTLM_VQT_REQ_QTY.NEW_CELL = true;
			objVQTDTLM_VQT_REQ_QTY.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_VQT_REQ_QTY);
			
			
			objVARIABLE_CCY_CODE.Name = "Txt_VARIABLE_CCY_CODE";
			objVARIABLE_CCY_CODE.OnBlurEvents = "";
			objVARIABLE_CCY_CODE.Length = 3;
			objVARIABLE_CCY_CODE.Height = 0;
			objVARIABLE_CCY_CODE.Decimal_Point = 0;
			objVARIABLE_CCY_CODE.STATUS_CODE = "";
			objVARIABLE_CCY_CODE.Compulsory = false;
			objVARIABLE_CCY_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_CCY_CODE");
			objVARIABLE_CCY_CODE.COLSPAN = 1;
			objVARIABLE_CCY_CODE.ROWSPAN = 1;
			objVARIABLE_CCY_CODE.Index = 118000;
			objVARIABLE_CCY_CODE.NEW_LINE = false;
			objVARIABLE_CCY_CODE.NEW_CELL = true;
			objVARIABLE_CCY_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_CCY_CODE);
			
			
			objVQTDTLM_UOM_XCHG.Name = "Txt_VQTDTLM_UOM_XCHG";
			objVQTDTLM_UOM_XCHG.OnBlurEvents = "";
			objVQTDTLM_UOM_XCHG.Length = 15;
			objVQTDTLM_UOM_XCHG.Height = 0;
			objVQTDTLM_UOM_XCHG.Decimal_Point = 5;
			objVQTDTLM_UOM_XCHG.STATUS_CODE = "";
			objVQTDTLM_UOM_XCHG.Compulsory = false;
			objVQTDTLM_UOM_XCHG.Caption = _Captions.Caption(UID_CODE, "lbl_UOM_XCHG");
			objVQTDTLM_UOM_XCHG.COLSPAN = 1;
			objVQTDTLM_UOM_XCHG.ROWSPAN = 1;
			objVQTDTLM_UOM_XCHG.Index = 119000;
			objVQTDTLM_UOM_XCHG.NEW_LINE = false;
			objVQTDTLM_UOM_XCHG.NEW_CELL = true;
			objVQTDTLM_UOM_XCHG.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_UOM_XCHG);
			
			
			objVQTDTLM_VQT_DT_RMKS.Name = "Txt_VQTDTLM_VQT_DT_RMKS";
			objVQTDTLM_VQT_DT_RMKS.OnBlurEvents = "";
			objVQTDTLM_VQT_DT_RMKS.Length = 80;
			objVQTDTLM_VQT_DT_RMKS.Height = 0;
			objVQTDTLM_VQT_DT_RMKS.Decimal_Point = 0;
			objVQTDTLM_VQT_DT_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
			objVQTDTLM_VQT_DT_RMKS.Compulsory = false;
			objVQTDTLM_VQT_DT_RMKS.Caption = _Captions.Caption(UID_CODE, "lbl_VQT_DT_RMKS");
			objVQTDTLM_VQT_DT_RMKS.COLSPAN = 4;
			objVQTDTLM_VQT_DT_RMKS.ROWSPAN = 1;
			objVQTDTLM_VQT_DT_RMKS.Index = 120000;
			objVQTDTLM_VQT_DT_RMKS.NEW_LINE = true;
			objVQTDTLM_VQT_DT_RMKS.NEW_CELL = true;
			objVQTDTLM_VQT_DT_RMKS.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_VQT_DT_RMKS);
			
			
			objVQTDTLM_UPDATE_VEN_ITEM.Name = "Txt_VQTDTLM_UPDATE_VEN_ITEM";
			objVQTDTLM_UPDATE_VEN_ITEM.OnBlurEvents = "";
			objVQTDTLM_UPDATE_VEN_ITEM.Length = 0;
			objVQTDTLM_UPDATE_VEN_ITEM.Height = 0;
			objVQTDTLM_UPDATE_VEN_ITEM.Decimal_Point = 0;
			objVQTDTLM_UPDATE_VEN_ITEM.STATUS_CODE = "ADDNEW,UPDATE";
			objVQTDTLM_UPDATE_VEN_ITEM.Compulsory = false;
			objVQTDTLM_UPDATE_VEN_ITEM.Caption = _Captions.Caption(UID_CODE, "lbl_UPDATE_VEN_ITEM");
			objVQTDTLM_UPDATE_VEN_ITEM.COLSPAN = 1;
			objVQTDTLM_UPDATE_VEN_ITEM.ROWSPAN = 1;
			objVQTDTLM_UPDATE_VEN_ITEM.Index = 121000;
			objVQTDTLM_UPDATE_VEN_ITEM.NEW_LINE = true;
			objVQTDTLM_UPDATE_VEN_ITEM.NEW_CELL = true;
			// UPDATE_VEN_ITEM is the only fixed control with LINE_REVEAL set to true.
			objVQTDTLM_UPDATE_VEN_ITEM.LINE_REVEAL = true;
			oXForm.AddObject(objVQTDTLM_UPDATE_VEN_ITEM);
			
			
			objVQTDTLM_LEAD_TM.Name = "Txt_VQTDTLM_LEAD_TM";
			objVQTDTLM_LEAD_TM.OnBlurEvents = "";
			objVQTDTLM_LEAD_TM.Length = 18;
			objVQTDTLM_LEAD_TM.Height = 0;
			objVQTDTLM_LEAD_TM.Decimal_Point = 0;
			objVQTDTLM_LEAD_TM.STATUS_CODE = "ADDNEW,UPDATE";
			objVQTDTLM_LEAD_TM.Compulsory = false;
			objVQTDTLM_LEAD_TM.Caption = _Captions.Caption(UID_CODE, "lbl_LEAD_TM");
			objVQTDTLM_LEAD_TM.COLSPAN = 1;
			objVQTDTLM_LEAD_TM.ROWSPAN = 1;
			objVQTDTLM_LEAD_TM.Index = 122000;
			objVQTDTLM_LEAD_TM.NEW_LINE = true;
			objVQTDTLM_LEAD_TM.NEW_CELL = true;
			objVQTDTLM_LEAD_TM.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_LEAD_TM);
			
			
			objVQTDTLM_MIN_ORD.Name = "Txt_VQTDTLM_MIN_ORD";
			objVQTDTLM_MIN_ORD.OnBlurEvents = "";
			objVQTDTLM_MIN_ORD.Length = 18;
			objVQTDTLM_MIN_ORD.Height = 0;
			objVQTDTLM_MIN_ORD.Decimal_Point = 2;
			objVQTDTLM_MIN_ORD.STATUS_CODE = "ADDNEW,UPDATE";
			objVQTDTLM_MIN_ORD.Compulsory = false;
			objVQTDTLM_MIN_ORD.Caption = _Captions.Caption(UID_CODE, "lbl_MIN_ORD");
			objVQTDTLM_MIN_ORD.COLSPAN = 1;
			objVQTDTLM_MIN_ORD.ROWSPAN = 1;
			objVQTDTLM_MIN_ORD.Index = 123000;
			objVQTDTLM_MIN_ORD.NEW_LINE = false;
			objVQTDTLM_MIN_ORD.NEW_CELL = true;
			objVQTDTLM_MIN_ORD.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_MIN_ORD);
			
			
			objVQTDTLM_PKG_ORD.Name = "Txt_VQTDTLM_PKG_ORD";
			objVQTDTLM_PKG_ORD.OnBlurEvents = "";
			objVQTDTLM_PKG_ORD.Length = 18;
			objVQTDTLM_PKG_ORD.Height = 0;
			objVQTDTLM_PKG_ORD.Decimal_Point = 2;
			objVQTDTLM_PKG_ORD.STATUS_CODE = "ADDNEW,UPDATE";
			objVQTDTLM_PKG_ORD.Compulsory = false;
			objVQTDTLM_PKG_ORD.Caption = _Captions.Caption(UID_CODE, "lbl_PKG_ORD");
			objVQTDTLM_PKG_ORD.COLSPAN = 1;
			objVQTDTLM_PKG_ORD.ROWSPAN = 1;
			objVQTDTLM_PKG_ORD.Index = 124000;
			objVQTDTLM_PKG_ORD.NEW_LINE = false;
			objVQTDTLM_PKG_ORD.NEW_CELL = true;
			objVQTDTLM_PKG_ORD.LINE_REVEAL = false;
			oXForm.AddObject(objVQTDTLM_PKG_ORD);
			
			// Loads the custom-field definitions for this screen into ZZCDFS before the loop below
			// reads them.
			objZZCDF.Process();
			
			AComponent _AComponent;
			
			// CDF_TP_CODE picks the control type: "D" a date box, "L" a check box, "N" a float
			// box, and any other value a text box.
			foreach (VContexts objVContexts in objZZCDF.ZZCDFS)
			{
				if (objVContexts.getValue("CDF_TP_CODE") == "D")
				{
					_AComponent = new WebDateBox();
				}
				else if (objVContexts.getValue("CDF_TP_CODE") == "L")
				{
					_AComponent = new WebCheckBox();
				}
				else if (objVContexts.getValue("CDF_TP_CODE") == "N")
				{
					_AComponent = new WebFloatBox();
				}
				else
				{
					_AComponent = new WebTextBox();
				}
				
				// The name is Txt_CDF_ plus CDF_CODE. Length, decimals and status come from the
				// definition, and Height is 1, unlike the 0 used for the fixed controls.
				_AComponent.Name = "Txt_CDF_" + objVContexts.getValue("CDF_CODE");
				_AComponent.Length = objVContexts.getInteger("CDF_LENGTH");
				_AComponent.Height = 1;
				_AComponent.Decimal_Point = objVContexts.getInteger("DECIMAL_POINT");
				_AComponent.STATUS_CODE = objVContexts.getValue("STATUS_CODE");
				
				// A field is compulsory exactly when its definition says the column is not
				// nullable.
				_AComponent.Compulsory = ! objVContexts.getBoolean("COLUMN_NULLABLE");

				// A non-empty LABEL_ID is looked up as a caption. Otherwise the raw CDF_NAME01
				// text is shown.
				if (objVContexts.getValue("LABEL_ID") != "")
				{
					_AComponent.Caption = _Captions.Caption(UID_CODE, objVContexts.getValue("LABEL_ID"));
				}
				else
				{
					_AComponent.Caption = objVContexts.getValue("CDF_NAME01");
				}
				
				_AComponent.COLSPAN = 1;
				_AComponent.ROWSPAN = 1;
				// The Index is taken from the definition's ORDINAL rather than from the fixed
				// 1000-step sequence.
				_AComponent.Index = objVContexts.getInteger("ORDINAL");
				_AComponent.NEW_LINE = true;
				_AComponent.NEW_CELL = true;
				_AComponent.LINE_REVEAL = false;
				
				_ZZCDFElect.Add(_AComponent);
				oXForm.AddObject(_AComponent);
			}

			// The security and audit captions are added through AuthObject, and only when the
			// logon user has SECURITY_CODE access on this screen. NEW_LINE is set on every other
			// caption so they pair up two per line.
			if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
			{
				objVQTDTLM_USECURITY_CODE1.NEW_LINE = true;
				objVQTDTLM_USECURITY_CODE1.Name = "Txt_VQTDTLM_USECURITY_CODE1";
				objVQTDTLM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
				oXForm.AuthObject(objVQTDTLM_USECURITY_CODE1);
				objVQTDTLM_USECURITY_CODE2.Name = "Txt_VQTDTLM_USECURITY_CODE2";
				objVQTDTLM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject(objVQTDTLM_USECURITY_CODE2);
				objVQTDTLM_USECURITY_CODE3.NEW_LINE = true;
				objVQTDTLM_USECURITY_CODE3.Name = "Txt_VQTDTLM_USECURITY_CODE3";
				objVQTDTLM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject(objVQTDTLM_USECURITY_CODE3);
				objVQTDTLM_USECURITY_CODE4.Name = "Txt_VQTDTLM_USECURITY_CODE4";
				objVQTDTLM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject(objVQTDTLM_USECURITY_CODE4);
				objVQTDTLM_USECURITY_CODE5.NEW_LINE = true;
				objVQTDTLM_USECURITY_CODE5.Name = "Txt_VQTDTLM_USECURITY_CODE5";
				objVQTDTLM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject(objVQTDTLM_USECURITY_CODE5);
				objVQTDTLM_USECURITY_CODE6.Name = "Txt_VQTDTLM_USECURITY_CODE6";
				objVQTDTLM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject(objVQTDTLM_USECURITY_CODE6);
				objVQTDTLM_USECURITY_RIGHT.NEW_LINE = true;
				objVQTDTLM_USECURITY_RIGHT.Name = "Txt_VQTDTLM_USECURITY_RIGHT";
				objVQTDTLM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objVQTDTLM_USECURITY_RIGHT);
				objVQTDTLM_USTAGE_CODE.NEW_LINE = false;
				objVQTDTLM_USTAGE_CODE.Name = "Txt_VQTDTLM_USTAGE_CODE";
				objVQTDTLM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
				oXForm.AuthObject(objVQTDTLM_USTAGE_CODE);
				objVQTDTLM_UZADD_DATE.NEW_LINE = true;
				objVQTDTLM_UZADD_DATE.Name = "Txt_VQTDTLM_UZADD_DATE";
				objVQTDTLM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
				oXForm.AuthObject(objVQTDTLM_UZADD_DATE);
				objVQTDTLM_UZADD_USER.Name = "Txt_VQTDTLM_UZADD_USER";
				objVQTDTLM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject(objVQTDTLM_UZADD_USER);
				objVQTDTLM_UZCHG_DATE.NEW_LINE = true;
				objVQTDTLM_UZCHG_DATE.Name = "Txt_VQTDTLM_UZCHG_DATE";
				objVQTDTLM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject(objVQTDTLM_UZCHG_DATE);
				objVQTDTLM_UZCHG_USER.Name = "Txt_VQTDTLM_UZCHG_USER";
				objVQTDTLM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject(objVQTDTLM_UZCHG_USER);
			}

			// Its Index of 102002 falls between those of the VQT_NO box (102000) and the VQT_DT
			// box (103000).
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);

			objVQTDTLM_XUID_CODE.NEW_LINE = true;
			objVQTDTLM_XUID_CODE.Name = "Txt_VQTDTLM_XUID_CODE";
			objVQTDTLM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			objVQTDTLM_XUID_CODE.Text = UID_CODE;
			oXForm.AuthObject(objVQTDTLM_XUID_CODE);

			// Dependencies are processed and attached only after every fixed, custom and auth
			// control is on the form.
			objXDepend.Process();
			oXForm.AddXDepend(objXDepend.Depends);

			oWindow.AddWebForm(oXForm);

			// Grid setup: edition, name, screen and query codes, VIEW status, rendering on, and 15
			// rows per page, all set before the grid's own OnInit.
			_WebCellsPanel.ZZMUKI_EDITION=IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02802B";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
			
			_WebCellsPanel.OnInit(objHttpContext);
			
			// WxfLook_Up is set after the grid's OnInit. The grid is registered on the window only
			// when it has a query code.
			_WebCellsPanel.WxfLook_Up = true;
			if (_WebCellsPanel.USQL_CODE != "")
			{
				oWindow.AddWxfPanel(_WebCellsPanel);
			}
			oWindow.DbName = DbName;
			
			// The window initialises last, after it holds the panels, lookup, form and grid.
			oWindow.OnInit(objHttpContext);
		}

		/// <summary>
		/// Builds the toolbar, pushes view state to the window and grid, applies the grid filters,
		/// processes the grid, and renders the window. It relies on OnInit having set Trans, the
		/// panels and the controls.
		/// </summary>
		public void Render(HtmlTextWriter objTextWriter)
		{
			// Records the grid's view status and the current stage in the panel store under this
			// screen's code.
			objWebPanels.setValue(UID_CODE, "view_status",_WebCellsPanel.VIEW_STATUS);
			objWebPanels[UID_CODE, "stage"] = ZZVIEW_STAGEU_CODE;

			// The BASIC toolbar buttons depend on the entity's DATA_STATUS_CODE. Its button set
			// becomes objWebBTNS, which is added to the window below.
			dbToolbar objdbToolbar = new dbToolbar();
			objdbToolbar.BTNS_CODE = "BASIC;";
			objdbToolbar.UID_CODE = UID_CODE;
			objdbToolbar.Trans = Trans;
			objdbToolbar.DATA_STATUS_CODE = _UID02802BEntity.DATA_STATUS_CODE;

			objdbToolbar.Process();
			objWebBTNS = objdbToolbar.XWebBTNS;

			ZZBTNS objZZBTNS = new ZZBTNS();
			objZZBTNS.BTNS_CODE = "UID02802B_FUNS;Basic_VFS";
			objZZBTNS.UID_CODE = UID_CODE;
			objZZBTNS.BTN_CLASS_CODE = "FUNS";
			objZZBTNS.Trans = Trans;
			objZZBTNS.DATA_STATUS_CODE = _UID02802BEntity.DATA_STATUS_CODE;
			objZZBTNS.Process();

			if (objZZBTNS.BTNS != null)
			{
			}

			ZZBTNS objZZBTNS_2 = new ZZBTNS();
			objZZBTNS_2.BTNS_CODE = "ADVANCE;UID02802B";
			objZZBTNS_2.UID_CODE = UID_CODE;
			objZZBTNS_2.BTN_CLASS_CODE = "PRINT";
			objZZBTNS_2.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			objZZBTNS_2.Trans = Trans;
			objZZBTNS_2.DATA_STATUS_CODE = _UID02802BEntity.DATA_STATUS_CODE;
			objZZBTNS_2.Process();

			if (objZZBTNS_2.BTNS != null)
			{
			}

			oWindow.AddToolBar(objWebBTNS);

			
			// The stage caption shows the current view stage, whether or not the security captions
			// were added.
			objVQTDTLM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			
			// Writes the view codes back to the status map so the window receives the current
			// values.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			
			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// The entity's PK_DATA is passed to the grid as its pointer value.
			_WebCellsPanel.Pointer_Value = _UID02802BEntity.PK_DATA;
			
			if (_WebCellsPanel.USQL_CODE != "")
			{
				// Always limits the grid to rows whose VQTDTLM.VQT_NO equals the XVQT_NO stored
				// under the UID02802A code in the panel store.
				_WebCellsPanel.AddSimpleWhereClause("VQTDTLM", "VQT_NO", objWebPanels["UID02802A", "XVQT_NO"]);
				
				// A lookup filter is added only when both an option and a search text are present.
				// An empty value in either leaves only the VQT_NO filter.
				if (_WebOption.Text != "" && _WebLookup.Text != "")
				{
					// Builds ";VQTDTLM.VQT_NO;VQTDTLM.VQT_DT;…", with a leading semicolon, from
					// the same eight columns offered in the option list.
					string _zWebOptionColumns = "";
					
					_zWebOptionColumns = _zWebOptionColumns + ";VQTDTLM.VQT_NO";
					_zWebOptionColumns = _zWebOptionColumns + ";VQTDTLM.VQT_DT";
					_zWebOptionColumns = _zWebOptionColumns + ";VQTDTLM.ITEM_NO";
					_zWebOptionColumns = _zWebOptionColumns + ";VQTDTLM.UOM_CODE";
					_zWebOptionColumns = _zWebOptionColumns + ";VQTDTLM.VEN_ITEM_NO";
					_zWebOptionColumns = _zWebOptionColumns + ";VQTDTLM.VEN_ITEM_NAME01";
					_zWebOptionColumns = _zWebOptionColumns + ";VQTDTLM.UOM_VQT";
					_zWebOptionColumns = _zWebOptionColumns + ";VQTDTLM.VQT_DT_RMKS";

					// Logs the chosen option at Error level on every filtered render.
					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);

					// An option text containing ";" is used as a column list under
					// ZZLOOKUP_ANY_COLUMN. Exactly "ZZLOOKUP_ANY_COLUMN" expands to all eight
					// columns. Anything else is one column, so option "VQTDTLM.ITEM_NO" with
					// lookup "A1" gives AddXWhereClause("", "VQTDTLM.ITEM_NO", "A1").
					if (_WebOption.Text.IndexOf(";") >= 0)
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
						
					}
					else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _zWebOptionColumns, _WebLookup.Text);
						
					}
					else
					{
						_WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
						
					}
					
				}
				
			}
			
			// The grid is processed only after every filter clause has been added.
			_WebCellsPanel.Process();

			// The window gets the updated status map, screen code, Trans and exception list before
			// it renders.
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02802B";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}
		
		/// <summary>
		/// Replaces the entity instance that setValue, getValue and Render use.
		/// </summary>
		public UID02802BE Entity
		{
			get
			{
				return _UID02802BEntity;
			}
			set
			{
				_UID02802BEntity = value;
			}
		}
		
		/// <summary>
		/// Search text for the grid lookup. Render applies it only together with a non-empty
		/// ZZWebOption.
		/// </summary>
		public string ZZLookup
		{
			get
			{
				return _WebLookup.Text;
			}
			set
			{
				_WebLookup.Text = value;
			}
		}
		
		/// <summary>
		/// Selected lookup column or columns. See the three cases in Render.
		/// </summary>
		public string ZZWebOption
		{
			get
			{
				return _WebOption.Text;
			}
			set
			{
				_WebOption.Text = value;
			}
		}
		
		/// <summary>
		/// Panel store. A value set before OnInit is replaced there, while one set after OnInit is
		/// what getValue and Render use.
		/// </summary>
		public WebPanels ZZPanels
		{
			get
			{
				return objWebPanels;
			}
			set
			{
				objWebPanels = value;
			}
		}

		/// <summary>
		/// OnInit overwrites this with ZZGeneral.DbName() before opening Trans, so setting it
		/// earlier has no effect.
		/// </summary>
		public string DbName
		{
			get
			{
				return _DbName;
			}
			set
			{
				_DbName = value;
			}
		}
		
		/// <summary>
		/// OnInit overwrites this from the status map. The value is then given to the converter and
		/// the window.
		/// </summary>
		public string ZZLiveBlock
		{
			get
			{
				return _ZZLiveBlock;
			}
			set
			{
				_ZZLiveBlock = value;
			}
		}
		
		/// <summary>
		/// Filled from the live-session block in OnInit and used for the SECURITY_CODE permission
		/// check.
		/// </summary>
		public string ZZLOGON_ID
		{
			get
			{
				return _ZZLOGON_ID;
			}
			set
			{
				_ZZLOGON_ID = value;
			}
		}

		public string ZZEventOpts
		{
			get
			{
				return _ZZEventOpts;
			}
			set
			{
				_ZZEventOpts = value;
			}
		}
		
		/// <summary>
		/// Render writes this back to the status map and passes it to the window and grid, so a
		/// change after OnInit takes effect there.
		/// </summary>
		public string ZZVIEW_STATUS_CODE
		{
			get
			{
				return _ZZVIEW_STATUS_CODE;
			}
			set
			{
				_ZZVIEW_STATUS_CODE = value;
			}
		}
		
		/// <summary>
		/// Render passes the view stage to the panel store, the PRINT toolbar, the stage caption,
		/// the status map, the window and the grid.
		/// </summary>
		public string ZZVIEW_STAGEU_CODE
		{
			get
			{
				return _ZZVIEW_STAGEU_CODE;
			}
			set
			{
				_ZZVIEW_STAGEU_CODE = value;
			}
		}

		public string ZZEventStatus
		{
			get
			{
				return _ZZEventStatus;
			}
			set
			{
				_ZZEventStatus = value;
			}
		}

		public string ZZEventStage
		{
			get
			{
				return _ZZEventStage;
			}
			set
			{
				_ZZEventStage = value;
			}
		}

		/// <summary>
		/// Read from the status map in OnInit and passed to the grid in Render.
		/// </summary>
		public string ZZEventArgs
		{
			get
			{
				return _ZZEventArgs;
			}
			set
			{
				_ZZEventArgs = value;
			}
		}

		/// <summary>
		/// Taken from the status map or the live-session block in OnInit, and given to the window
		/// there.
		/// </summary>
		public string LOGON_LANG
		{
			get
			{
				return _LOGON_LANG;
			}
			set
			{
				_LOGON_LANG = value;
			}
		}

		public string ATVT_CODE
		{
			get
			{
				return _ATVT_CODE;
			}
			set
			{
				_ATVT_CODE = value;
			}
		}
		
		/// <summary>
		/// Plain backing property. Render's toolbars read the entity's DATA_STATUS_CODE, not this
		/// value.
		/// </summary>
		public string DATA_STATUS_CODE
		{
			get
			{
				return _DATA_STATUS_CODE;
			}
			set
			{
				_DATA_STATUS_CODE = value;
			}
		}
	}
}
