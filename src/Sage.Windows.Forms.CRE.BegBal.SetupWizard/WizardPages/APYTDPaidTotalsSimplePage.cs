/*
 * Shows the AP vendors with their year-to-date paid and 1099 amounts as a page of the beginning
 * balances setup wizard, and saves the edits through AP entity commands. On the first
 * pre-activation outside preview mode, the page loads its own copy of the vendor table into the
 * working set, binds the grid, stores the settings, style and control entries the agents read, and
 * then activates the grid agent organizer. Each later activation locks every listed vendor and
 * disables the grid if one lock fails; each deactivation unlocks the vendor element and persists
 * the table. Whether the current company has an APT file decides the explanatory text, which
 * amount columns stay in the grid, and whether YTD Paid is copied into the other two amounts
 * before saving.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Business.AOF;
using Sage.Business.CRE;
using Sage.Windows.Forms.CRE.Shared;
using Sage.Windows.Forms.CRE.SetupCentral;
using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.Controls.Elements;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Windows.Forms.AOF;
using Sage.Windows.Forms.AOF.Design;
using Sage.Windows.Forms.AOF.STO;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Sage.Windows.Forms.CommonLayoutControls;

namespace Sage.Windows.Forms.CRE.BegBal.SetupWizard.WizardPages
{
    /// <summary>
    /// Summary description for APYTDPaidTotalsSimplePage.
    /// </summary>
    /// <remarks>This class implements the page with the year-to-date totals for the purposes of 1099 reporting.</remarks>
    /// <includecode />
    public class APYTDPaidTotalsSimplePage : UIElementsBase
    {
        private GridDataBoundGrid grdYTDTotals;
        /// <summary>
        /// Created with DelayActivation set, so its agent pipeline runs only when BindControls
        /// calls Activate after the working-set entries are in place.
        /// </summary>
        private GridAgentOrganizer gridAgentOrganizer;
        private GridFacilitiesAgent gridFacilitiesAgent;
        private Sage.Windows.Forms.AOF.AgentControlExtender agentControlExtender;
        private GridBoundColumn VENDOR_GridBoundColumn_for_grdYTDTotals;
        private GridBoundColumn VNAME_GridBoundColumn_for_grdYTDTotals;
        private GridBoundColumn VTY1099_GridBoundColumn_for_grdYTDTotals;
        private GridBoundColumn VYTDAMT_GridBoundColumn_for_grdYTDTotals;
        private GridBoundColumn VYTDPD_GridBoundColumn_for_grdYTDTotals;
        private ControlInitializationAgent controlInitializationAgent;
        private Panel pnlText;
        private Sage.Windows.Forms.Controls.RichTextBoxWithPrint rtcText;
        private System.ComponentModel.IContainer components;
        private Sage.Windows.Forms.AOF.GridValidationManagerAgent gridValidationManagerAgent;
        private Sage.Windows.Forms.AOF.GridFreezeColumnAgent gridFreezeColumnAgent;
        private Sage.Windows.Forms.AOF.GridCutCopyPasteAgent gridCutCopyPasteAgent;
        private Sage.Windows.Forms.AOF.GridColumnSaverAgent gridColumnSaverAgent;
        private Sage.Windows.Forms.AOF.GridColumnIndicatorsAgent gridColumnIndicatorsAgent;
        private Sage.Windows.Forms.AOF.GridFillDownAgent gridFillDownAgent;
        private Sage.Windows.Forms.AOF.GridUndoAgent gridUndoAgent;
        private Panel pnlCopyPasteInfo;
        private CutCopyPasteInfoControl cutCopyPasteInfoControl;
        private GridDynamicStyleSetupAgent gridDynamicStyleSetupAgent;
        /// <summary>
        /// Working set shared with the wizard; it carries the preview flag, services, the APData
        /// set and the keyed entries the agents read.
        /// </summary>
        private WorkingSet _wSet;
        /// <summary>
        /// Stays null until GetAPData runs, which happens only outside preview mode; UpdateAPData
        /// skips saving while it is null.
        /// </summary>
        private DataSet _apData;
        private string _sTextWhenAPTExists;
        private string _sTextWhenAPTDoesNotExist;
        /// <summary>
        /// Set only by GetAPData, so in preview mode it stays false and the page shows the text for
        /// a company without APT.
        /// </summary>
        private bool _bCurrentAPTExists;

        /// <summary>
        /// Keeps the designer able to build the page; only the public constructor sets _wSet.
        /// </summary>
        private APYTDPaidTotalsSimplePage()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="APYTDPaidTotalsSimplePage"/> class.
        /// </summary>
        /// <param name="workingSet">The working set.</param>
        public APYTDPaidTotalsSimplePage(Object workingSet) : base(workingSet)
        {
            _wSet = WorkingSetReference();
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Called when [element activate].
        /// </summary>
        /// <returns></returns>
        public override bool OnElementActivate()
        {
            // Preview mode never loads vendor data, so locking is skipped there.
            if (!(bool)_wSet.GetValue("PreviewMode"))
            {
                this.LockAPVendor();
            }
            return base.OnElementActivate();
        }

        /// <summary>
        /// Called when [element deactivate].
        /// </summary>
        /// <param name="eDirection">The e direction.</param>
        /// <returns></returns>
        public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
        {
            if (!(bool)_wSet.GetValue("PreviewMode"))
            {
                // Releases the vendor locks taken on activation before the edited table is saved.
                this.UnlockAPVendor();

                // Saves on every deactivation, whichever direction the wizard moves.
                this.UpdateAPData();
            }
            return base.OnElementDeactivate(eDirection);
        }

        /// <summary>
        /// Called when [one time pre activate].
        /// </summary>
        /// <returns></returns>
        public override bool OnOneTimePreActivate()
        {
            if (!(bool)_wSet.GetValue("PreviewMode"))
            {
                // Must run before InitializeControlText, because GetAPData inside it sets
                // _bCurrentAPTExists, which picks the text shown.
                this.BindControls();
            }

            this.InitializeControlText();
            
            return base.OnOneTimePreActivate();
        }

        /// <summary>
        /// Called when [one time initialization].
        /// </summary>
        /// <returns></returns>
        public override bool OnOneTimeInitialization()
        {
            return base.OnOneTimeInitialization();

        }

        /// <summary>
        /// Releases the unmanaged resources used by the System.Windows.Forms.UserControl and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Only a managed dispose releases components and the two agents the page holds
            // directly.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (gridAgentOrganizer != null)
                {
                    gridAgentOrganizer.Dispose();
                }
                if (controlInitializationAgent != null)
                {
                    controlInitializationAgent.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Private Helpers / Event Handlers


        /// <summary>
        /// Obtains a copy of the AP data that will be used to populate the grid.
        /// </summary>
        private void GetAPData()
        {
            // Checked on every call, but the table below is fetched only once per page instance.
            _bCurrentAPTExists = SharedStaticHelpers.FileExists(_wSet, "current", "apt");

           
            // Later calls reuse the cached set, so edits made in the grid survive leaving and
            // returning to the page.
            if (_apData == null)
            {
                //results of call to ap_entity_commands:GetNonSummaryVendors are put into a data table called APVendors in the 
                //current workingset. However, we need our own copy of _apData. RetrieveDataTable reconisizes a table called APVendor in 
                //the workingset to be this page's copy of apData. So, we rename the APVendor table in the workingset to
                //APData, and call RetrieveDataSet("APData") to get a reference to the dataset that contains the new APData table.
                SharedDataHelpers.RetrieveDataTable(_wSet, "APData", "AP_Entity_Commands:GetNonSummaryVendors", "APVendors");
                _apData = SharedDataHelpers.RetrieveDataSet(_wSet, "APData");
                
            }
        }
        /// <summary>
        /// Persists the APVendors data table.
        /// </summary>
        /// <remarks>Before the data is persisted, the "YTD Paid" value is propagated to the "YTD Amount" and "Amt Paid This Year" columns.
        /// </remarks>
        private void UpdateAPData()
        {
            if (_apData != null)
            {
                PopulateYTD_PurchasedAnd1099Paid();  
                // Sends the APVendors table of the APData set to the update command that stores
                // vendor totals.
                SharedDataHelpers.PersistDataTable(_wSet, "APData", "AP_Entity_Commands:APUpdateVendorTotalsForSimplePage", "APVendors");
            }
        }


        /// <summary>
        /// Populates YTD_Purchased and 1099Year_to_date_Paid columns so that they always contain the same values as the "YTD_Paid" column
        /// </summary>
        private void PopulateYTD_PurchasedAnd1099Paid()
        {

            // With APT present the three amount columns are saved as the user entered them.
            if (_bCurrentAPTExists == false && _apData.Tables.Contains("APVendors") == true)
            {
                DataTable dataTable = _apData.Tables["APVendors"];

                // Example: a row with YTD Paid 250.00 leaves with YTD Amount and 1099 amount both
                // 250.00, whatever they held before.
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    //VYTDAMT == YTD Purchased
                    //VTY1099 == 1099 Year-to-date
                    //VYTDPD  == YTD Paid
                    dataRow["VYTDAMT"] = dataRow["VTY1099"] = dataRow["VYTDPD"];
                }
            }

        }

        /// <summary>
        /// Binds the vendors grid to the vendor data.
        /// </summary>
        private void BindGridToDatasource()
        {
            // Does nothing when the vendor table was not returned, leaving the grid unbound.
            if (_apData != null && _apData.Tables.Contains("APVendors") == true)
            {
                DataTable dataTable = _apData.Tables["APVendors"];
                SortableDataView sortView;
                sortView = new SortableDataView(new DataView(dataTable));
                // Sorting on the vendor column uses SectionedComparer instead of the view's
                // default ordering.
                sortView.SetComparer("VENDOR", new SectionedComparer());
                grdYTDTotals.DataSource = sortView;

                // Gives the control extender the underlying table, not the sorted view, as its
                // data source.
                this.agentControlExtender.UseDataTable(dataTable);

                this.VENDOR_GridBoundColumn_for_grdYTDTotals.ReadOnly = true; //ensures current A/P version behavior
                this.VNAME_GridBoundColumn_for_grdYTDTotals.ReadOnly = true; //ensures current A/P version behavior

                //This page is also used to configure Quick Beginning Balances. When the current
                //company segment doesn't have APT, the YTD_Purchased and 1099_Paid
                //columns are removed from the grid.
                if (_bCurrentAPTExists == false)
                {
                    this.grdYTDTotals.GridBoundColumns.Remove(VYTDAMT_GridBoundColumn_for_grdYTDTotals);
                    this.grdYTDTotals.GridBoundColumns.Remove(VTY1099_GridBoundColumn_for_grdYTDTotals);
                }
            }
        }

       



        /// <summary>
        /// Binds the controls.
        /// </summary>
        private void BindControls()
        {
            // Created once per working set under the key the grid organizer and column saver agent
            // are configured to use, so every page shares one coordinator.
            if (_wSet.Contains("BegBalSettingsCoordinator") == false)
            {
                SettingsCoordinator coordinator = new SettingsCoordinator();
                coordinator.BucketName = "BeginningBalancesBucket";
                _wSet.AddValue("BegBalSettingsCoordinator", coordinator);
            }

            GetAPData();

            BindGridToDatasource();

            //Set up the GridAgentOrganizer
            _wSet.SetValue(controlInitializationAgent.ControlExtender, agentControlExtender);
            _wSet.SetValue(controlInitializationAgent.ControlContainer, this.Controls);
            // Runs before the organizer is activated, since the style setup agent in its pipeline
            // reads the criteria from the working set.
            ConfigureGridStyle();

            controlInitializationAgent.Activate(_wSet);

            // Stores the grid under the name both the organizer and the style setup agent are
            // given.
            _wSet.SetValue(gridAgentOrganizer.GridName, grdYTDTotals);

            // The organizer's working set is null from the designer, so it must be assigned before
            // Activate.
            gridAgentOrganizer.workingSet = _wSet;
            gridAgentOrganizer.Activate();

        }

        /// <summary>
        /// Configures the grid style.
        /// </summary>
        private void ConfigureGridStyle()
        {
            ArrayList styleCriteria = new ArrayList();

            //Grey out the VNAME and VENDOR columns.
            StyleFilter filter = new StyleFilter();
            // A criteria of "true" applies the style to every row of the listed columns.
            filter.Criteria = "true";
            filter.Style.ReadOnly = true;
            filter.Style.BackColor = SystemColors.ControlLight;
            filter.ColumnSet.Add("VENDOR");
            filter.ColumnSet.Add("VNAME");
            styleCriteria.Add(filter);
            // Uses AddValue, which this page reaches only through the one-time pre-activation.
            _wSet.AddValue(gridDynamicStyleSetupAgent.StyleCriteria, styleCriteria);        

        }

        /// <summary>
        /// Initializes the control text.
        /// </summary>
        private void InitializeControlText()
        {
            TextService textService = _wSet.GetValue("TextService") as TextService;

            // Without a text service the description and the explanatory text are left as they
            // were.
            if (textService != null)
            {
                Description = textService.GetText("//APPages//YTDPaidTotalsSimplePage//PageDescription");
                _sTextWhenAPTExists = textService.GetText("//APPages//YTDPaidTotalsSimplePage//TextAPTExists");
                _sTextWhenAPTDoesNotExist = textService.GetText("//APPages//YTDPaidTotalsSimplePage//TextAPTNotExist");
                // The text service returns RTF, which is assigned to the read-only box above the
                // grid.
                this.rtcText.Rtf = _bCurrentAPTExists == true ? _sTextWhenAPTExists : _sTextWhenAPTDoesNotExist;
            }
        }

  
        /// <summary>
        /// Needs _apData loaded by BindControls; activation reaches it only outside preview mode.
        /// </summary>
        private void LockAPVendor()
        {
            if (_apData.Tables.Contains("APVendors") == true)
            {
                DataTable dataTable = _apData.Tables["APVendors"];
                // Editable again until a lock fails, as an earlier activation may have disabled it.
                grdYTDTotals.Enabled = true;
                // Example: with three vendors where the second lock fails, the first stays locked,
                // the third is never tried and the grid is disabled until the next activation.
                foreach (DataRow dr in dataTable.Rows)
                {
                    if (LockAPVendorRecord((string)dr["VENDOR"]) == false)
                    {
                        grdYTDTotals.Enabled = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// LockAPVendorRecord locks the AP Vendor record with the given id.
        /// </summary>
        /// <param name="vendorID">The id of the vendor to lock </param>
        /// <returns></returns>
        /// <remarks> 
        /// It issues a pessimistic lock on the APM_MASTER_VENDOR element, which contains the given vendor.
        /// </remarks>
        private bool LockAPVendorRecord(string vendorID)
        {
            try
            {
                ServiceProxy proxy = null;

                // With no proxy in the working set no lock is requested and the vendor counts as
                // locked.
                if (_wSet.Contains("ServiceProxy"))
                {
                    proxy = _wSet.GetValue("ServiceProxy") as ServiceProxy;
                }

                if (proxy != null)
                {
                    Hashtable hash = null;
                    string[] elements = new string[1];
                    Hashtable hashOut = new Hashtable();

                    // The vendor id reaches the command as the exported working-set value named
                    // @vendorId.
                    _wSet.SetValue("@vendorId", vendorID);
                    hashOut = _wSet.ExportValues(new string[] { "@vendorId" });
                    elements[0] = "APM_MASTER_VENDOR";

                    hash = proxy.ExecuteAndReturn("AP_Entity_Commands:LockVendor", hashOut, elements);
                    // A null result from the lock command is treated as a refused lock.
                    if (hash == null)
                        return false;
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception from the lock call is reported to the user and counts as a refused
                // lock.
                string sMessage = string.Format("Vendor is in use.", vendorID);
                MessageBox.Show(sMessage);
                return false;
            }
        }

        /// <summary>
        /// UnlockAPVendor unlocks the AP Vendor record.
        /// </summary>
        /// <remarks>
        /// Currently, this overload of UnlockAPVendor unlocks all records in APM_MASTER_VENDOR.
        /// </remarks>
        private bool UnlockAPVendor()
        {
            // Issues one unlock for the whole vendor element rather than one per vendor.
            try
            {
                ServiceProxy proxy = null;

                if (_wSet.Contains("ServiceProxy"))
                {
                    proxy = _wSet.GetValue("ServiceProxy") as ServiceProxy;
                }

                if (proxy != null)
                {
                    string[] elements = new string[1];
                    elements[0] = "APM_MASTER_VENDOR";
                    // Unlike the lock call, no parameters are exported and the result is not
                    // examined.
                    proxy.ExecuteAndReturn("AP_Entity_Commands:UnlockVendor", elements);
                }
                return true;
            }
            catch (Exception)
            {
                // Exceptions are swallowed; the only sign of failure is the false result.
                return false;
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlText = new System.Windows.Forms.Panel();
            this.rtcText = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint();
            this.pnlCopyPasteInfo = new System.Windows.Forms.Panel();
            this.cutCopyPasteInfoControl = new Sage.Windows.Forms.CRE.SetupCentral.CutCopyPasteInfoControl();
            this.grdYTDTotals = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
            this.VENDOR_GridBoundColumn_for_grdYTDTotals = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.VNAME_GridBoundColumn_for_grdYTDTotals = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.VTY1099_GridBoundColumn_for_grdYTDTotals = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gridAgentOrganizer = new Sage.Windows.Forms.AOF.Design.GridAgentOrganizer(this.components);
            this.gridFacilitiesAgent = new Sage.Windows.Forms.AOF.GridFacilitiesAgent();
            this.gridFreezeColumnAgent = new Sage.Windows.Forms.AOF.GridFreezeColumnAgent();
            this.gridValidationManagerAgent = new Sage.Windows.Forms.AOF.GridValidationManagerAgent();
            this.gridUndoAgent = new Sage.Windows.Forms.AOF.GridUndoAgent();
            this.gridCutCopyPasteAgent = new Sage.Windows.Forms.AOF.GridCutCopyPasteAgent();
            this.gridColumnSaverAgent = new Sage.Windows.Forms.AOF.GridColumnSaverAgent();
            this.gridColumnIndicatorsAgent = new Sage.Windows.Forms.AOF.GridColumnIndicatorsAgent();
            this.gridFillDownAgent = new Sage.Windows.Forms.AOF.GridFillDownAgent();
            this.controlInitializationAgent = new Sage.Windows.Forms.AOF.STO.ControlInitializationAgent();
            this.agentControlExtender = new Sage.Windows.Forms.AOF.AgentControlExtender();
            this.gridDynamicStyleSetupAgent = new Sage.Windows.Forms.AOF.STO.GridDynamicStyleSetupAgent();
            this.pnlText.SuspendLayout();
            this.pnlCopyPasteInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdYTDTotals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAgentOrganizer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.agentControlExtender)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlText
            // 
            this.agentControlExtender.SetColumnName(this.pnlText, null);
            this.pnlText.Controls.Add(this.rtcText);
            this.pnlText.Controls.Add(this.pnlCopyPasteInfo);
            this.pnlText.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlText.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender.SetMappingName(this.pnlText, null);
            this.pnlText.Name = "pnlText";
            this.pnlText.Size = new System.Drawing.Size(496, 96);
            this.agentControlExtender.SetSourceTableName(this.pnlText, null);
            this.pnlText.TabIndex = 0;
            this.agentControlExtender.SetTableName(this.pnlText, null);
            // 
            // rtcText
            // 
            this.rtcText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.agentControlExtender.SetColumnName(this.rtcText, null);
            this.rtcText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtcText.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender.SetMappingName(this.rtcText, null);
            this.rtcText.Name = "rtcText";
            this.rtcText.ProvideContextMenu = false;
            this.rtcText.ReadOnly = true;
            this.rtcText.Size = new System.Drawing.Size(496, 72);
            this.agentControlExtender.SetSourceTableName(this.rtcText, null);
            this.rtcText.TabIndex = 0;
            this.agentControlExtender.SetTableName(this.rtcText, null);
            this.rtcText.TabStop = false;
            this.rtcText.Text = "";
            // 
            // pnlCopyPasteInfo
            // 
            this.agentControlExtender.SetColumnName(this.pnlCopyPasteInfo, null);
            this.pnlCopyPasteInfo.Controls.Add(this.cutCopyPasteInfoControl);
            this.pnlCopyPasteInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCopyPasteInfo.Location = new System.Drawing.Point(0, 72);
            this.agentControlExtender.SetMappingName(this.pnlCopyPasteInfo, null);
            this.pnlCopyPasteInfo.Name = "pnlCopyPasteInfo";
            this.pnlCopyPasteInfo.Size = new System.Drawing.Size(496, 24);
            this.agentControlExtender.SetSourceTableName(this.pnlCopyPasteInfo, null);
            this.pnlCopyPasteInfo.TabIndex = 2;
            this.agentControlExtender.SetTableName(this.pnlCopyPasteInfo, null);
            // 
            // cutCopyPasteInfoControl
            // 
            this.agentControlExtender.SetColumnName(this.cutCopyPasteInfoControl, null);
            this.cutCopyPasteInfoControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.cutCopyPasteInfoControl.Location = new System.Drawing.Point(464, 0);
            this.agentControlExtender.SetMappingName(this.cutCopyPasteInfoControl, null);
            this.cutCopyPasteInfoControl.Name = "cutCopyPasteInfoControl";
            this.cutCopyPasteInfoControl.Size = new System.Drawing.Size(32, 24);
            this.agentControlExtender.SetSourceTableName(this.cutCopyPasteInfoControl, null);
            this.cutCopyPasteInfoControl.TabIndex = 0;
            this.agentControlExtender.SetTableName(this.cutCopyPasteInfoControl, null);
            this.cutCopyPasteInfoControl.TabStop = false;
            // 
            // grdYTDTotals
            // 
            this.grdYTDTotals.AllowDragSelectedCols = true;
            this.agentControlExtender.SetColumnName(this.grdYTDTotals, null);
            this.grdYTDTotals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdYTDTotals.EnableAddNew = false;
            this.grdYTDTotals.EnableRemove = false;
            this.grdYTDTotals.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
            this.VENDOR_GridBoundColumn_for_grdYTDTotals,
            this.VNAME_GridBoundColumn_for_grdYTDTotals,
            this.VTY1099_GridBoundColumn_for_grdYTDTotals,
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals,
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals});
            this.grdYTDTotals.Location = new System.Drawing.Point(0, 96);
            this.agentControlExtender.SetMappingName(this.grdYTDTotals, null);
            this.grdYTDTotals.Name = "grdYTDTotals";
            this.grdYTDTotals.OptimizeInsertRemoveCells = true;
            this.grdYTDTotals.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
            this.grdYTDTotals.Size = new System.Drawing.Size(496, 328);
            this.grdYTDTotals.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.DoubleClick;
            this.agentControlExtender.SetSourceTableName(this.grdYTDTotals, "APM_MASTER_VENDOR");
            this.grdYTDTotals.TabIndex = 1;
            this.agentControlExtender.SetTableName(this.grdYTDTotals, "APVendors");
            this.grdYTDTotals.UseListChangedEvent = true;
            // 
            // VENDOR_GridBoundColumn_for_grdYTDTotals
            // 
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.HeaderText = "Vendor";
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.MappingName = "VENDOR";
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.StyleInfo.AutoSize = true;
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellType = "TextBox";
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellValueType = typeof(string);
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.StyleInfo.ReadOnly = false;
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.StyleInfo.StrictValueType = true;
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.StyleInfo.WrapText = false;
            // 
            // VNAME_GridBoundColumn_for_grdYTDTotals
            // 
            this.VNAME_GridBoundColumn_for_grdYTDTotals.HeaderText = "Name";
            this.VNAME_GridBoundColumn_for_grdYTDTotals.MappingName = "VNAME";
            this.VNAME_GridBoundColumn_for_grdYTDTotals.StyleInfo.AutoSize = true;
            this.VNAME_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellType = "TextBox";
            this.VNAME_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellValueType = typeof(string);
            this.VNAME_GridBoundColumn_for_grdYTDTotals.StyleInfo.ReadOnly = false;
            this.VNAME_GridBoundColumn_for_grdYTDTotals.StyleInfo.StrictValueType = true;
            this.VNAME_GridBoundColumn_for_grdYTDTotals.StyleInfo.WrapText = false;
            // 
            // VTY1099_GridBoundColumn_for_grdYTDTotals
            // 
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.HeaderText = "%128 Amt Paid This Yr";
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.MappingName = "VTY1099";
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.AutoSize = true;
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellValueType = typeof(double);
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.Format = "F";
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.ReadOnly = false;
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.StrictValueType = true;
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.Maximum = 1.7976931348623157E+308D;
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.Minimum = -1.7976931348623157E+308D;
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.NumberRequired = true;
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.WrapText = false;
            // 
            // VYTDAMT_GridBoundColumn_for_grdYTDTotals
            // 
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.HeaderText = "YTD Amount";
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.MappingName = "VYTDAMT";
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.AutoSize = true;
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellValueType = typeof(double);
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.Format = "F";
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.ReadOnly = false;
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.StrictValueType = true;
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.Maximum = 1.7976931348623157E+308D;
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.Minimum = -1.7976931348623157E+308D;
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.NumberRequired = true;
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.WrapText = false;
            // 
            // VYTDPD_GridBoundColumn_for_grdYTDTotals
            // 
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.HeaderText = "YTD Paid";
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.MappingName = "VYTDPD";
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.AutoSize = true;
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellValueType = typeof(double);
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.Format = "F";
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.ReadOnly = false;
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.StrictValueType = true;
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.Maximum = 1.7976931348623157E+308D;
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.Minimum = -1.7976931348623157E+308D;
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.NumberRequired = true;
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.WrapText = false;
            // 
            // gridAgentOrganizer
            // 
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridFacilitiesAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridFreezeColumnAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridValidationManagerAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridUndoAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridCutCopyPasteAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridColumnSaverAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridColumnIndicatorsAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridFillDownAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridDynamicStyleSetupAgent);
            this.gridAgentOrganizer.BucketName = "BegBalSettingsCoordinator";
            this.gridAgentOrganizer.ControlColumnsName = "ControlColumns";
            this.gridAgentOrganizer.DelayActivation = true;
            this.gridAgentOrganizer.Grid = this.grdYTDTotals;
            this.gridAgentOrganizer.GridName = "grdYTDTotals";
            this.gridAgentOrganizer.RequiredColumns.AddRange(new String[] {
                                                                "VENDOR",
                                                                "VNAME",
                                                                "VTY1099",
                                                                "VYTDAMT",
                                                                "VYTDPD"});
            this.gridAgentOrganizer.RequiredColumnsName = "RequiredColumns";
            this.gridAgentOrganizer.SettingsCoordinatorName = "BegBalSettingsCoordinator";
            this.gridAgentOrganizer.workingSet = null;
            // 
            // gridFacilitiesAgent
            // 
            this.gridFacilitiesAgent.BufferColumn = "";
            this.gridFacilitiesAgent.ControlColumns = "ControlColumns";
            this.gridFacilitiesAgent.FillLastColumn = true;
            this.gridFacilitiesAgent.GridHelp = "GridHelp";
            this.gridFacilitiesAgent.InstanceName = "GridFacilitiesAgent";
            this.gridFacilitiesAgent.RequiredColumns = "RequiredColumns";
            this.gridFacilitiesAgent.RowHeaderWidth = 20;
            this.gridFacilitiesAgent.SelectAll = true;
            // 
            // gridFreezeColumnAgent
            // 
            this.gridFreezeColumnAgent.InstanceName = "GridFreezeColumnAgent";
            // 
            // gridValidationManagerAgent
            // 
            this.gridValidationManagerAgent.DataTableEventController = "DataTableEventController";
            this.gridValidationManagerAgent.InstanceName = "GridValidationManagerAgent";
            this.gridValidationManagerAgent.StickMessages = false;
            // 
            // gridUndoAgent
            // 
            this.gridUndoAgent.EnableRedo = true;
            this.gridUndoAgent.EnableUndo = true;
            this.gridUndoAgent.InstanceName = "GridUndoAgent";
            // 
            // gridCutCopyPasteAgent
            // 
            this.gridCutCopyPasteAgent.CopyOptions.EnabledOption = Sage.Windows.Forms.AOF.ClipboardEnabledOptions.Enable;
            this.gridCutCopyPasteAgent.CopyOptions.Show = true;
            this.gridCutCopyPasteAgent.CutOptions.EnabledOption = Sage.Windows.Forms.AOF.ClipboardEnabledOptions.Enable;
            this.gridCutCopyPasteAgent.CutOptions.Show = true;
            this.gridCutCopyPasteAgent.IncludeHiddenColumns = false;
            this.gridCutCopyPasteAgent.InstanceName = "GridCutCopyPasteAgent";
            this.gridCutCopyPasteAgent.PasteOptions.EnabledOption = Sage.Windows.Forms.AOF.ClipboardEnabledOptions.Enable;
            this.gridCutCopyPasteAgent.PasteOptions.Show = true;
            this.gridCutCopyPasteAgent.PasteWarningRowCountThreshold = 10;
            // 
            // gridColumnSaverAgent
            // 
            this.gridColumnSaverAgent.InstanceName = "GridColumnSaverAgent";
            this.gridColumnSaverAgent.SettingsCoordinator = "BegBalSettingsCoordinator";
            // 
            // gridColumnIndicatorsAgent
            // 
            this.gridColumnIndicatorsAgent.ControlColumns = "ControlColumns";
            this.gridColumnIndicatorsAgent.DisplayHiddenColumnIndicator = true;
            this.gridColumnIndicatorsAgent.DisplayLockColumnIndicator = true;
            this.gridColumnIndicatorsAgent.DisplayTip = true;
            this.gridColumnIndicatorsAgent.HiddenIndicatorColor = System.Drawing.Color.DarkGreen;
            this.gridColumnIndicatorsAgent.InstanceName = "GridColumnIndicatorsAgent";
            this.gridColumnIndicatorsAgent.LockIndicatorColor = System.Drawing.Color.RoyalBlue;
            // 
            // gridFillDownAgent
            // 
            this.gridFillDownAgent.EnabledForColumns.AddRange(new String[] {
                                                              "VTY1099",
                                                              "VYTDAMT",
                                                              "VYTDPD"});
            this.gridFillDownAgent.InstanceName = "GridFillDownAgent";
            // 
            // controlInitializationAgent
            // 
            this.controlInitializationAgent.ControlContainer = "ControlContainer";
            this.controlInitializationAgent.ControlExtender = "ControlExtender";
            this.controlInitializationAgent.InstanceName = "ControlInitializationAgent";
            this.controlInitializationAgent.MetaDataConnectionType = Sage.Windows.Forms.AOF.STO.ControlInitializationAgent.MetaDataSource.SageData;
            // 
            // gridDynamicStyleSetupAgent
            // 
            this.gridDynamicStyleSetupAgent.Grid = "grdYTDTotals";
            this.gridDynamicStyleSetupAgent.InstanceName = "GridDynamicStyleSetupAgent";
            this.gridDynamicStyleSetupAgent.StyleCriteria = "StyleCriteria";
            // 
            // APYTDPaidTotalsSimplePage
            // 
            this.agentControlExtender.SetColumnName(this, null);
            this.Controls.Add(this.grdYTDTotals);
            this.Controls.Add(this.pnlText);
            this.agentControlExtender.SetMappingName(this, null);
            this.Name = "APYTDPaidTotalsSimplePage";
            this.Size = new System.Drawing.Size(496, 424);
            this.agentControlExtender.SetSourceTableName(this, null);
            this.agentControlExtender.SetTableName(this, null);
            this.pnlText.ResumeLayout(false);
            this.pnlCopyPasteInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdYTDTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAgentOrganizer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.agentControlExtender)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
