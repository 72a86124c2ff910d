/*
 * A reusable page body that shows instructional text above a main task button row and an optional
 * two-row verification group, and hands each button click to handlers supplied by the hosting
 * page. Each of the three buttons has two private delegates exposed as events. One is a task form
 * that returns a working set, an XML file name and a menu item name for
 * SharedStaticHelpers.InvokeProviderTask. The other is a report form that returns a working set
 * and a menu item name for InvokeTaskFromXml. The designer properties pass straight through to
 * child controls, so reading one returns the child's current state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sage.AOF;
using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Windows.Forms.CRE.SetupCentral
{
    /// <summary>
    /// commonly used plugin control for SetupCentral pages.
    /// </summary>
    public class CommonPagePlugin : System.Windows.Forms.UserControl
    {
        #region Constants

        /// <summary>
        /// Groups every designer property below under one heading in the property grid.
        /// </summary>
        private const string PLUGIN_CATEGORY = "Page Plug in Properties";
        #endregion

        #region Control Designer Variables

        /// <summary>
        /// Docked bottom at 120 pixels, with pnlBtn (48 pixels) docked above it, so ostScreenText
        /// fills the remaining 272 of the 440-pixel height; hiding this panel gives its height to
        /// the text area.
        /// </summary>
        private System.Windows.Forms.Panel pnlVerifyGroup;
        private System.Windows.Forms.Panel pnlBtn;
        private OnScreenTextControl ostScreenText;
        private GroupBox grpVerification;
        /// <summary>
        /// Each verification row lays out the same way: right-docked tip panel (40), button panel
        /// (96) and gap (16), left gap (8), and the rich text box fills the rest, 530 - 40 - 96 -
        /// 16 - 8 = 370 pixels.
        /// </summary>
        private System.Windows.Forms.Panel pnlVerification1;
        private System.Windows.Forms.Panel pnlVerification2;
        private System.Windows.Forms.Panel pnlDET1;
        private System.Windows.Forms.Panel pnlBtnVerification1;
        private Sage.Windows.Forms.Controls.RichTextBoxWithPrint rtcVerification1;
        private System.Windows.Forms.Panel pnlDET2;
        private System.Windows.Forms.Panel pnlBtnVerification2;
        private Sage.Windows.Forms.Controls.RichTextBoxWithPrint rtcVerification2;
        private Sage.Windows.Forms.Controls.SuperTargetButton btnVerify2;
        private Sage.Windows.Forms.Controls.SuperTargetButton btnVerify1;
        private Sage.Windows.Forms.CompositeControls.DataEntryTipControl detVerify1;
        private Sage.Windows.Forms.CompositeControls.DataEntryTipControl detVerify2;
        private SuperTargetButton btnMainTask;
        private System.Windows.Forms.Panel pnlLeftBuffer1;
        private System.Windows.Forms.Panel pnlLeftBuffer2;
        /// <summary>
        /// The main row docks the 180-pixel button panel left, with the 32-pixel tip panel docked
        /// left next to it at x = 180.
        /// </summary>
        private System.Windows.Forms.Panel pnlMainButton;
        private DataEntryTipControl detMainTask;

        private System.Windows.Forms.Panel pnlDETMain;

        /// <summary>
        /// Owns adjustButtonSizeExtender, which is constructed with this container, so disposing it
        /// in Dispose releases the extender too.
        /// </summary>
        private System.ComponentModel.IContainer components = null;		// Required designer variable.
        private AdjustButtonSizeExtender adjustButtonSizeExtender;
        private System.Windows.Forms.Panel pnlBuf2;
        private System.Windows.Forms.Panel pnlBuf1;
        #endregion

        #region Delegate event handlers
        /// <summary>
        /// Backing fields for the public events, so the click handlers can test for subscribers and
        /// invoke them directly with out parameters.
        /// </summary>
        private TaskInvokerEventHandler MainTaskClicked;
        private TaskInvokerEventHandler VerificationTask1Clicked;
        private TaskInvokerEventHandler VerificationTask2Clicked;
        /// <summary>
        /// A report delegate is consulted only when the matching task delegate has no subscribers.
        /// </summary>
        private ReportTaskInvokerEventHandler MainButtonAsReport;
        private ReportTaskInvokerEventHandler VerificationButton1AsReport;
        private ReportTaskInvokerEventHandler VerificationButton2AsReport;
        #endregion

        #region Events
        /// <summary>
        /// The add and remove accessors just combine into the private fields; no locking is done.
        /// </summary>
        public event TaskInvokerEventHandler MainTaskButtonClicked
        { add { MainTaskClicked += value; } remove { MainTaskClicked -= value; } }
        public event TaskInvokerEventHandler VerificationTaskButton1Clicked
        { add { VerificationTask1Clicked += value; } remove { VerificationTask1Clicked -= value; } }
        public event TaskInvokerEventHandler VerificationTaskButton2Clicked
        { add { VerificationTask2Clicked += value; } remove { VerificationTask2Clicked -= value; } }


        public event ReportTaskInvokerEventHandler MainButtonAsReportTask
        { add { MainButtonAsReport += value; } remove { MainButtonAsReport -= value; } }
        public event ReportTaskInvokerEventHandler VerificationButton1AsReportTask
        { add { VerificationButton1AsReport += value; } remove { VerificationButton1AsReport -= value; } }
        public event ReportTaskInvokerEventHandler VerificationButton2AsReportTask
        { add { VerificationButton2AsReport += value; } remove { VerificationButton2AsReport -= value; } }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CommonPagePlugin()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // InitializeComponent sets BrowserMode to false, and this line runs after it, so the
            // control always starts in browser mode whatever the designer value is.
            ostScreenText.BrowserMode = true;
            // Only the main tip gets hover text here; the two verification tips are left for the
            // host to set through TipControl1 and TipControl2.
            detMainTask.SetHoverTipText("Click to view the instructions for this page");
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The inner controls are exposed for runtime setup by the host but hidden from the
        /// property grid, so they are not edited or serialized there.
        /// </summary>
        [Browsable(false)]
        public OnScreenTextControl ScreenTextControl
        {
            get { return this.ostScreenText; }
        }

        [Browsable(false)]
        public Button MainTaskButton
        {
            get { return btnMainTask; }
        }
 
        [Browsable(false)]
        public Button VerficationButton1
        {
            get { return btnVerify1; }
        }
        
        [Browsable(false)]
        public Button VerficationButton2
        {
            get { return btnVerify2; }
        }

        [Browsable(false)]
        public DataEntryTipControl MainTipControl
        {
            get { return detMainTask; }
        }
        
        [Browsable(false)]
        public DataEntryTipControl TipControl1
        {
            get { return this.detVerify1; }
        }
        
        [Browsable(false)]
        public DataEntryTipControl TipControl2
        {
            get { return this.detVerify2; }
        }



        #region Designer Properties
        /// <summary>
        /// The getter reads Control.Visible, which reports false while this control or its parent
        /// is not shown, so a read before display can return false even after true was set.
        /// </summary>
        [Category(PLUGIN_CATEGORY)]
        [Description("Select True to show the tip control, False to Hide")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public bool ShowMainEntryTip
        {
            get
            {
                {
                    return this.detMainTask.Visible;
                }
            }
            
            set
            {
                this.detMainTask.Visible = value;
            }
        }

        [Category(PLUGIN_CATEGORY)]
        [Description("Select True to show the tip control, False to Hide")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public bool ShowEntryTip1
        {
            get
            {
                {
                    return this.detVerify1.Visible;
                }
            }
            
            set
            {
                this.detVerify1.Visible = value;
            }
        }

        [Category(PLUGIN_CATEGORY)]
        [Description("Select True to show the tip control, False to Hide")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public bool ShowEntryTip2
        {
            get
            {
                {
                    return this.detVerify2.Visible;
                }
            }
            
            set
            {
                this.detVerify2.Visible = value;
            }
        }

        /// <summary>
        /// Hides the panel that holds the button rather than the button itself, so the 96-pixel
        /// right column disappears and the rich text box widens into it.
        /// </summary>
        [Category(PLUGIN_CATEGORY)]
        [Description("Select True to show the Button, False to Hide")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public bool ShowVerifyButton1
        {
            get
            {
                {
                    return this.pnlBtnVerification1.Visible;
                }
            }
            
            set
            {
                this.pnlBtnVerification1.Visible = value;
            }
        }

        [Category(PLUGIN_CATEGORY)]
        [Description("Select True to show the Button, False to Hide")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public bool ShowVerifyButton2
        {
            get
            {
                {
                    return this.pnlBtnVerification2.Visible;
                }
            }
            
            set
            {
                this.pnlBtnVerification2.Visible = value;
            }
        }

        /// <summary>
        /// Hides the whole bottom group, including both rows, their buttons and their tip controls.
        /// </summary>
        [Category(PLUGIN_CATEGORY)]
        [Description("Select True to show the Entire Verification group area, False to Hide")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public bool ShowVerificationGroup
        {
            set
            {
                this.pnlVerifyGroup.Visible = value;
            }
            
            get
            {
                return this.pnlVerifyGroup.Visible;
            }
        }

        /// <summary>
        /// Writes the button's Text directly; the designer can store it per culture in resources
        /// because the property is localizable.
        /// </summary>
        [Category(PLUGIN_CATEGORY)]
        [Description("Type the text for the button # 1 in Verification Group control")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public string VerficationButton1Text
        {
            set
            {
                this.btnVerify1.Text = value;
            }
            
            get
            {
                return this.btnVerify1.Text;
            }
        }

        [Category(PLUGIN_CATEGORY)]
        [Description("Type the text for the button # 2 in Verification Group control")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public string VerficationButton2Text
        {
            set
            {
                this.btnVerify2.Text = value;
            }
            
            get
            {
                return this.btnVerify2.Text;
            }
        }

        [Category(PLUGIN_CATEGORY)]
        [Description("Type the text for the Main Task Button")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public string MainTaskButtonText
        {
            set
            {
                this.btnMainTask.Text = value;
            }
            
            get
            {
                return this.btnMainTask.Text;
            }
        }

        [Category(PLUGIN_CATEGORY)]
        [Description("Type the text for the Label #1  Verification Group control")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public string VerificationLabel1
        {
            set
            {
                this.rtcVerification1.Text = value;
            }
            
            get
            {
                return this.rtcVerification1.Text;
            }
        }

        /// <summary>
        /// Shares one rich text box with VerificationLabel1, so whichever of the plain or RTF
        /// setter runs last determines the displayed content.
        /// </summary>
        [Category(PLUGIN_CATEGORY)]
        [Description("Type the RTF text for the Label #1  Verification Group control")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public string VerificationLabel1AsRtf
        {
            set
            {
                this.rtcVerification1.Rtf = value;
            }
            
            get
            {
                return this.rtcVerification1.Rtf;
            }
        }

        [Category(PLUGIN_CATEGORY)]
        [Description("Type the text for the Label #2  Verification Group control")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public string VerificationLabel2
        {
            set
            {
                this.rtcVerification2.Text = value;
            }
            
            get
            {
                return this.rtcVerification2.Text;
            }
        }

        /// <summary>
        /// Same rule as row 1: this and VerificationLabel2 write the same box, and the last write
        /// wins.
        /// </summary>
        [Category(PLUGIN_CATEGORY)]
        [Description("Type the RTF text for the Label #2  Verification Group control")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public string VerificationLabel2AsRtf
        {
            set
            {
                this.rtcVerification2.Rtf = value;
            }
            
            get
            {
                return this.rtcVerification2.Rtf;
            }
        }

        /// <summary>
        /// Sets the GroupBox caption drawn in its border, in the bold Arial 8 font assigned to the
        /// group.
        /// </summary>
        [Category(PLUGIN_CATEGORY)]
        [Description("Provide Title for the Verification Group Box")]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        public string VerificationGroupTitle
        {
            set
            {
                this.grpVerification.Text = value;
            }
            
            get
            {
                return this.grpVerification.Text;
            }
        }

        #endregion

        #endregion

        #region Protected Methods

        /// <summary>
        /// Overridable method to clean up any resources being used with overloadable type
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose( bool disposing )
        {
            // Managed children are released only on the explicit dispose path; on the finalizer
            // path only the base class runs.
            if( disposing )
            {
				// ostScreenText is disposed before the container, and the container then disposes
				// the extender.
				this.ostScreenText.Dispose();

				if(components != null)
                    components.Dispose();
            }

            // Runs in both paths so the base UserControl releases its own handle and children.
            base.Dispose( disposing );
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
            this.pnlVerifyGroup = new System.Windows.Forms.Panel();
            this.grpVerification = new System.Windows.Forms.GroupBox();
            this.pnlVerification2 = new System.Windows.Forms.Panel();
            this.rtcVerification2 = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint();
            this.pnlBuf2 = new System.Windows.Forms.Panel();
            this.pnlLeftBuffer2 = new System.Windows.Forms.Panel();
            this.pnlBtnVerification2 = new System.Windows.Forms.Panel();
            this.btnVerify2 = new Sage.Windows.Forms.Controls.SuperTargetButton();
            this.pnlDET2 = new System.Windows.Forms.Panel();
            this.detVerify2 = new Sage.Windows.Forms.CompositeControls.DataEntryTipControl();
            this.pnlVerification1 = new System.Windows.Forms.Panel();
            this.rtcVerification1 = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint();
            this.pnlBuf1 = new System.Windows.Forms.Panel();
            this.pnlLeftBuffer1 = new System.Windows.Forms.Panel();
            this.pnlBtnVerification1 = new System.Windows.Forms.Panel();
            this.btnVerify1 = new Sage.Windows.Forms.Controls.SuperTargetButton();
            this.pnlDET1 = new System.Windows.Forms.Panel();
            this.detVerify1 = new Sage.Windows.Forms.CompositeControls.DataEntryTipControl();
            this.pnlBtn = new System.Windows.Forms.Panel();
            this.pnlDETMain = new System.Windows.Forms.Panel();
            this.detMainTask = new Sage.Windows.Forms.CompositeControls.DataEntryTipControl();
            this.pnlMainButton = new System.Windows.Forms.Panel();
            this.btnMainTask = new Sage.Windows.Forms.Controls.SuperTargetButton();
            this.ostScreenText = new Sage.Windows.Forms.CompositeControls.OnScreenTextControl();
            this.adjustButtonSizeExtender = new Sage.Windows.Forms.Controls.AdjustButtonSizeExtender(this.components);
            this.pnlVerifyGroup.SuspendLayout();
            this.grpVerification.SuspendLayout();
            this.pnlVerification2.SuspendLayout();
            this.pnlBtnVerification2.SuspendLayout();
            this.pnlDET2.SuspendLayout();
            this.pnlVerification1.SuspendLayout();
            this.pnlBtnVerification1.SuspendLayout();
            this.pnlDET1.SuspendLayout();
            this.pnlBtn.SuspendLayout();
            this.pnlDETMain.SuspendLayout();
            this.pnlMainButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlVerifyGroup
            // 
            this.pnlVerifyGroup.Controls.Add(this.grpVerification);
            this.pnlVerifyGroup.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlVerifyGroup.Location = new System.Drawing.Point(0, 320);
            this.pnlVerifyGroup.Name = "pnlVerifyGroup";
            this.pnlVerifyGroup.Size = new System.Drawing.Size(536, 120);
            this.pnlVerifyGroup.TabIndex = 1;
            // 
            // grpVerification
            // 
            this.grpVerification.Controls.Add(this.pnlVerification2);
            this.grpVerification.Controls.Add(this.pnlVerification1);
            this.grpVerification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpVerification.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpVerification.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.grpVerification.Location = new System.Drawing.Point(0, 0);
            this.grpVerification.Name = "grpVerification";
            this.grpVerification.Size = new System.Drawing.Size(536, 120);
            this.grpVerification.TabIndex = 0;
            this.grpVerification.TabStop = false;
            // 
            // pnlVerification2
            // 
            this.pnlVerification2.Controls.Add(this.rtcVerification2);
            this.pnlVerification2.Controls.Add(this.pnlBuf2);
            this.pnlVerification2.Controls.Add(this.pnlLeftBuffer2);
            this.pnlVerification2.Controls.Add(this.pnlBtnVerification2);
            this.pnlVerification2.Controls.Add(this.pnlDET2);
            this.pnlVerification2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlVerification2.Location = new System.Drawing.Point(3, 69);
            this.pnlVerification2.Name = "pnlVerification2";
            this.pnlVerification2.Size = new System.Drawing.Size(530, 48);
            this.pnlVerification2.TabIndex = 3;
            // 
            // rtcVerification2
            // 
            this.rtcVerification2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtcVerification2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtcVerification2.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.rtcVerification2.Location = new System.Drawing.Point(8, 0);
            this.rtcVerification2.Name = "rtcVerification2";
            this.rtcVerification2.ProvideContextMenu = false;
            this.rtcVerification2.ReadOnly = true;
            this.rtcVerification2.Size = new System.Drawing.Size(370, 48);
            this.rtcVerification2.TabIndex = 2;
            this.rtcVerification2.TabStop = false;
            this.rtcVerification2.Text = "";
            // 
            // pnlBuf2
            // 
            this.pnlBuf2.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlBuf2.Location = new System.Drawing.Point(378, 0);
            this.pnlBuf2.Name = "pnlBuf2";
            this.pnlBuf2.Size = new System.Drawing.Size(16, 48);
            this.pnlBuf2.TabIndex = 4;
            // 
            // pnlLeftBuffer2
            // 
            this.pnlLeftBuffer2.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeftBuffer2.Location = new System.Drawing.Point(0, 0);
            this.pnlLeftBuffer2.Name = "pnlLeftBuffer2";
            this.pnlLeftBuffer2.Size = new System.Drawing.Size(8, 48);
            this.pnlLeftBuffer2.TabIndex = 3;
            // 
            // pnlBtnVerification2
            // 
            this.pnlBtnVerification2.Controls.Add(this.btnVerify2);
            this.pnlBtnVerification2.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlBtnVerification2.Location = new System.Drawing.Point(394, 0);
            this.pnlBtnVerification2.Name = "pnlBtnVerification2";
            this.pnlBtnVerification2.Size = new System.Drawing.Size(96, 48);
            this.pnlBtnVerification2.TabIndex = 1;
            // 
            // btnVerify2
            // 
            this.adjustButtonSizeExtender.SetAdjustSize(this.btnVerify2, true);
            this.btnVerify2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnVerify2.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnVerify2.Location = new System.Drawing.Point(0, 0);
            this.adjustButtonSizeExtender.SetMinimumWidth(this.btnVerify2, 96);
            this.btnVerify2.Name = "btnVerify2";
            this.btnVerify2.Size = new System.Drawing.Size(96, 23);
            this.btnVerify2.TabIndex = 0;
            this.btnVerify2.Click += new System.EventHandler(this.OnClick_btnVerify2);
            this.btnVerify2.SizeChanged += new System.EventHandler(this.OnButtonSizeChanged);
            // 
            // pnlDET2
            // 
            this.pnlDET2.Controls.Add(this.detVerify2);
            this.pnlDET2.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlDET2.Location = new System.Drawing.Point(490, 0);
            this.pnlDET2.Name = "pnlDET2";
            this.pnlDET2.Size = new System.Drawing.Size(40, 48);
            this.pnlDET2.TabIndex = 0;
            // 
            // detVerify2
            // 
            this.detVerify2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.detVerify2.BackColor = System.Drawing.SystemColors.Window;
            this.detVerify2.Cursor = System.Windows.Forms.Cursors.Default;
            this.detVerify2.Location = new System.Drawing.Point(4, 0);
            this.detVerify2.Name = "detVerify2";
            this.detVerify2.Size = new System.Drawing.Size(32, 22);
            this.detVerify2.TabIndex = 0;
            this.detVerify2.TabStop = false;
            this.detVerify2.TipType = Sage.Windows.Forms.CompositeControls.DataEntryTipType.Custom;
            this.detVerify2.TipWindowFilePath = null;
            this.detVerify2.TipWindowHelpPage = null;
            // 
            // pnlVerification1
            // 
            this.pnlVerification1.Controls.Add(this.rtcVerification1);
            this.pnlVerification1.Controls.Add(this.pnlBuf1);
            this.pnlVerification1.Controls.Add(this.pnlLeftBuffer1);
            this.pnlVerification1.Controls.Add(this.pnlBtnVerification1);
            this.pnlVerification1.Controls.Add(this.pnlDET1);
            this.pnlVerification1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlVerification1.Location = new System.Drawing.Point(3, 16);
            this.pnlVerification1.Name = "pnlVerification1";
            this.pnlVerification1.Size = new System.Drawing.Size(530, 48);
            this.pnlVerification1.TabIndex = 2;
            // 
            // rtcVerification1
            // 
            this.rtcVerification1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtcVerification1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtcVerification1.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.rtcVerification1.Location = new System.Drawing.Point(8, 0);
            this.rtcVerification1.Name = "rtcVerification1";
            this.rtcVerification1.ProvideContextMenu = false;
            this.rtcVerification1.ReadOnly = true;
            this.rtcVerification1.Size = new System.Drawing.Size(370, 48);
            this.rtcVerification1.TabIndex = 2;
            this.rtcVerification1.TabStop = false;
            this.rtcVerification1.Text = "";
            // 
            // pnlBuf1
            // 
            this.pnlBuf1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlBuf1.Location = new System.Drawing.Point(378, 0);
            this.pnlBuf1.Name = "pnlBuf1";
            this.pnlBuf1.Size = new System.Drawing.Size(16, 48);
            this.pnlBuf1.TabIndex = 4;
            // 
            // pnlLeftBuffer1
            // 
            this.pnlLeftBuffer1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeftBuffer1.Location = new System.Drawing.Point(0, 0);
            this.pnlLeftBuffer1.Name = "pnlLeftBuffer1";
            this.pnlLeftBuffer1.Size = new System.Drawing.Size(8, 48);
            this.pnlLeftBuffer1.TabIndex = 3;
            // 
            // pnlBtnVerification1
            // 
            this.pnlBtnVerification1.Controls.Add(this.btnVerify1);
            this.pnlBtnVerification1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlBtnVerification1.Location = new System.Drawing.Point(394, 0);
            this.pnlBtnVerification1.Name = "pnlBtnVerification1";
            this.pnlBtnVerification1.Size = new System.Drawing.Size(96, 48);
            this.pnlBtnVerification1.TabIndex = 1;
            // 
            // btnVerify1
            // 
            this.adjustButtonSizeExtender.SetAdjustSize(this.btnVerify1, true);
            this.btnVerify1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnVerify1.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnVerify1.Location = new System.Drawing.Point(0, 0);
            this.adjustButtonSizeExtender.SetMinimumWidth(this.btnVerify1, 96);
            this.btnVerify1.Name = "btnVerify1";
            this.btnVerify1.Size = new System.Drawing.Size(96, 23);
            this.btnVerify1.TabIndex = 0;
            this.btnVerify1.Click += new System.EventHandler(this.OnClick_btnVerify1);
            this.btnVerify1.SizeChanged += new System.EventHandler(this.OnButtonSizeChanged);
            // 
            // pnlDET1
            // 
            this.pnlDET1.Controls.Add(this.detVerify1);
            this.pnlDET1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlDET1.Location = new System.Drawing.Point(490, 0);
            this.pnlDET1.Name = "pnlDET1";
            this.pnlDET1.Size = new System.Drawing.Size(40, 48);
            this.pnlDET1.TabIndex = 0;
            // 
            // detVerify1
            // 
            this.detVerify1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.detVerify1.BackColor = System.Drawing.SystemColors.Window;
            this.detVerify1.Cursor = System.Windows.Forms.Cursors.Default;
            this.detVerify1.Location = new System.Drawing.Point(4, 0);
            this.detVerify1.Name = "detVerify1";
            this.detVerify1.Size = new System.Drawing.Size(32, 20);
            this.detVerify1.TabIndex = 0;
            this.detVerify1.TabStop = false;
            this.detVerify1.TipType = Sage.Windows.Forms.CompositeControls.DataEntryTipType.Custom;
            this.detVerify1.TipWindowFilePath = null;
            this.detVerify1.TipWindowHelpPage = null;
            // 
            // pnlBtn
            // 
            this.pnlBtn.Controls.Add(this.pnlDETMain);
            this.pnlBtn.Controls.Add(this.pnlMainButton);
            this.pnlBtn.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBtn.Location = new System.Drawing.Point(0, 272);
            this.pnlBtn.Name = "pnlBtn";
            this.pnlBtn.Size = new System.Drawing.Size(536, 48);
            this.pnlBtn.TabIndex = 0;
            // 
            // pnlDETMain
            // 
            this.pnlDETMain.Controls.Add(this.detMainTask);
            this.pnlDETMain.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlDETMain.Location = new System.Drawing.Point(180, 0);
            this.pnlDETMain.Name = "pnlDETMain";
            this.pnlDETMain.Size = new System.Drawing.Size(32, 48);
            this.pnlDETMain.TabIndex = 2;
            // 
            // detMainTask
            // 
            this.detMainTask.BackColor = System.Drawing.SystemColors.Window;
            this.detMainTask.Cursor = System.Windows.Forms.Cursors.Default;
            this.detMainTask.Location = new System.Drawing.Point(0, 8);
            this.detMainTask.Name = "detMainTask";
            this.detMainTask.Size = new System.Drawing.Size(32, 20);
            this.detMainTask.TabIndex = 0;
            this.detMainTask.TabStop = false;
            this.detMainTask.TipType = Sage.Windows.Forms.CompositeControls.DataEntryTipType.Custom;
            this.detMainTask.TipWindowFilePath = null;
            this.detMainTask.TipWindowHelpPage = null;
            // 
            // pnlMainButton
            // 
            this.pnlMainButton.Controls.Add(this.btnMainTask);
            this.pnlMainButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMainButton.Location = new System.Drawing.Point(0, 0);
            this.pnlMainButton.Name = "pnlMainButton";
            this.pnlMainButton.Size = new System.Drawing.Size(180, 48);
            this.pnlMainButton.TabIndex = 1;
            // 
            // btnMainTask
            // 
            this.adjustButtonSizeExtender.SetAdjustSize(this.btnMainTask, true);
            this.btnMainTask.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnMainTask.Location = new System.Drawing.Point(0, 8);
            this.adjustButtonSizeExtender.SetMinimumWidth(this.btnMainTask, 180);
            this.btnMainTask.Name = "btnMainTask";
            this.btnMainTask.Size = new System.Drawing.Size(180, 23);
            this.btnMainTask.TabIndex = 0;
            this.btnMainTask.Click += new System.EventHandler(this.OnClick_btnMainTask);
            this.btnMainTask.SizeChanged += new System.EventHandler(this.OnButtonSizeChanged);
            // 
            // ostScreenText
            // 
            this.ostScreenText.BrowserMode = false;
            this.ostScreenText.ControlHasBorder = false;
            this.ostScreenText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ostScreenText.Font = new System.Drawing.Font("Arial", 8F);
            this.ostScreenText.InfoTipTitle = "<Informational Tip Title Goes Here>";
            this.ostScreenText.Location = new System.Drawing.Point(0, 0);
            this.ostScreenText.Name = "ostScreenText";
            this.ostScreenText.RightImageWidth = 192;
            this.ostScreenText.ShowLeftImage = false;
            this.ostScreenText.ShowRightImage = false;
            this.ostScreenText.ShowTitle = false;
            this.ostScreenText.Size = new System.Drawing.Size(536, 272);
            this.ostScreenText.StaticTextSource = null;
            this.ostScreenText.TabIndex = 3;
            this.ostScreenText.TabStop = false;
            this.ostScreenText.TextSourceColection = null;
            // 
            // CommonPagePlugin
            // 
            this.Controls.Add(this.ostScreenText);
            this.Controls.Add(this.pnlBtn);
            this.Controls.Add(this.pnlVerifyGroup);
            this.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "CommonPagePlugin";
            this.Size = new System.Drawing.Size(536, 440);
            this.pnlVerifyGroup.ResumeLayout(false);
            this.grpVerification.ResumeLayout(false);
            this.pnlVerification2.ResumeLayout(false);
            this.pnlBtnVerification2.ResumeLayout(false);
            this.pnlDET2.ResumeLayout(false);
            this.pnlVerification1.ResumeLayout(false);
            this.pnlBtnVerification1.ResumeLayout(false);
            this.pnlDET1.ResumeLayout(false);
            this.pnlBtn.ResumeLayout(false);
            this.pnlDETMain.ResumeLayout(false);
            this.pnlMainButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Dispatches the main button click: a task subscriber takes precedence over a report
        /// subscriber, and with neither subscribed the click does nothing.
        /// </summary>
        private void OnClick_btnMainTask(object sender, System.EventArgs e)
        {
            string xmlFileName = null;
            string xmlMenuItemName = null;
            WorkingSet tempWs=null;
            // Checking the delegate for null first avoids a NullReferenceException when the host
            // never subscribed.
            if (MainTaskClicked != null)
            {
                // With several subscribers, each runs in turn and the out values come from the
                // last one invoked.
                MainTaskClicked(out tempWs, out xmlFileName, out xmlMenuItemName);
                // A subscriber can cancel the launch by returning a null working set; the file and
                // menu item names are then ignored.
                if (tempWs != null)
                {
                    SharedStaticHelpers.InvokeProviderTask(tempWs, xmlFileName, xmlMenuItemName, true);
                }
            }
            else if (MainButtonAsReport != null)
            {
                // The report form supplies no file name, so xmlFileName stays null on this path
                // and is not used.
                MainButtonAsReport(out tempWs, out xmlMenuItemName);
                SharedStaticHelpers.InvokeTaskFromXml(tempWs, xmlMenuItemName, true);
            }
        }

        /// <summary>
        /// Same precedence as the main button: the task form is tried first, and the report form is
        /// tried only when no task handler is attached.
        /// </summary>
        private void OnClick_btnVerify1(object sender, System.EventArgs e)
        {
            string xmlFileName = null;
            string xmlMenuItemName = null;
            WorkingSet tempWs = null;
            if (VerificationTask1Clicked != null)
            {
                VerificationTask1Clicked(out tempWs, out xmlFileName, out xmlMenuItemName);
                SharedStaticHelpers.InvokeProviderTask(tempWs, xmlFileName, xmlMenuItemName, true);
            }
            else if (VerificationButton1AsReport != null)
            {
                VerificationButton1AsReport(out tempWs, out xmlMenuItemName);
                SharedStaticHelpers.InvokeTaskFromXml(tempWs, xmlMenuItemName, true);
            }
        }

        /// <summary>
        /// Mirrors OnClick_btnVerify1 for the second verification row, using the second pair of
        /// delegates.
        /// </summary>
        private void OnClick_btnVerify2(object sender, System.EventArgs e)
        {
            string xmlFileName = null;
            string xmlMenuItemName = null;
            WorkingSet tempWs = null;

            if (VerificationTask2Clicked != null)
            {
                VerificationTask2Clicked(out tempWs, out xmlFileName, out xmlMenuItemName);
                SharedStaticHelpers.InvokeProviderTask(tempWs, xmlFileName, xmlMenuItemName, true);
            }
            else if (VerificationButton2AsReport != null)
            {
                VerificationButton2AsReport(out tempWs, out xmlMenuItemName);
                SharedStaticHelpers.InvokeTaskFromXml(tempWs, xmlMenuItemName, true);
            }
        }

        // This event ensures that the parent panel width resizes proportional to the button resizing
        private void OnButtonSizeChanged(object sender, System.EventArgs e)
        {
			// One handler serves all three buttons, which are wired to it in InitializeComponent,
			// so it works from the sender rather than a named field.
			Button button = sender as Button;
			// Copies the button's new width onto its host panel and keeps the panel's height. For
			// example, if btnVerify1 grows from 96 to 120, pnlBtnVerification1 becomes 120 wide
			// and, being docked right, shrinks the rich text box from 370 to 346.
			if(button != null)
                button.Parent.Size = new Size(button.Width, button.Parent.Height);
        }

    }
}
