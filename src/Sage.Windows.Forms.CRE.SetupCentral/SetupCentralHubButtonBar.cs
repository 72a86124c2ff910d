/*
 * A bar with one flat Finish Later button docked to the right inside a transparent panel. A click
 * re-raises FinishLater with the bar, not the button, as sender. Hover, mouse-leave and
 * enabled-state changes all go through one helper that chooses the button's background colour.
 */
namespace Sage.Windows.Forms.CRE.SetupCentral
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class SetupCentralHubButtonBar : UserControl
    {
        private Button btnFinishLater;
        private Panel pnlFinishLater;
        private Container components = null;

        public event EventHandler FinishLater;

        public SetupCentralHubButtonBar()
        {
            this.InitializeComponent();
        }

        private void OnClick_btnFinishLater(object sender, EventArgs e)
        {
            // Raised with this control as sender, so subscribers never see the inner button;
            // nothing happens when no handler is attached.
            if (this.FinishLater != null)
            {
                this.FinishLater(this, EventArgs.Empty);
            }
        }

        private void OnButtonEnabledChanged(object sender, EventArgs e)
        {
            SetButtonBackground(sender, 0xd4, 0xe0, 0xf3);
        }

        private void OnButtonMouseHover(object sender, EventArgs e)
        {
            SetButtonBackground(sender, 0xe3, 0x90, 0x37);
        }

        private void OnButtonMouseLeave(object sender, EventArgs e)
        {
            SetButtonBackground(sender, 0xd4, 0xe0, 0xf3);
        }

        /// <summary>
        /// Applies the given RGB only while the button is enabled; a disabled button gets the same
        /// colour as the bar's own background, so it blends in. A sender that is not a Button is
        /// ignored, and components outside 0–255 make Color.FromArgb throw.
        /// </summary>
        private static void SetButtonBackground(object sender, int Red, int Green, int Blue)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                if (btn.Enabled)
                {
                    btn.BackColor = Color.FromArgb(Red, Green, Blue);
                }
                else
                {
                    btn.BackColor = Color.FromArgb(0xdf, 0xdb, 0xd9);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnFinishLater = new Button();
            this.pnlFinishLater = new Panel();
            this.pnlFinishLater.SuspendLayout();
            base.SuspendLayout();
            this.btnFinishLater.Anchor = AnchorStyles.None;
            this.btnFinishLater.BackColor = Color.FromArgb(0xd4, 0xe0, 0xf3);
            this.btnFinishLater.Cursor = Cursors.Hand;
            this.btnFinishLater.FlatStyle = FlatStyle.Flat;
            this.btnFinishLater.Location = new Point(14, 8);
            this.btnFinishLater.Name = "btnFinishLater";
            this.btnFinishLater.Size = new Size(0x5b, 0x17);
            this.btnFinishLater.TabIndex = 0;
            this.btnFinishLater.Text = "F&inish Later";
            this.btnFinishLater.Click += new EventHandler(this.OnClick_btnFinishLater);
            this.btnFinishLater.EnabledChanged += new EventHandler(this.OnButtonEnabledChanged);
            this.btnFinishLater.MouseHover += new EventHandler(this.OnButtonMouseHover);
            this.btnFinishLater.MouseLeave += new EventHandler(this.OnButtonMouseLeave);
            this.pnlFinishLater.BackColor = Color.Transparent;
            this.pnlFinishLater.Controls.Add(this.btnFinishLater);
            this.pnlFinishLater.Dock = DockStyle.Right;
            this.pnlFinishLater.Location = new Point(14, 0);
            this.pnlFinishLater.Name = "pnlFinishLater";
            this.pnlFinishLater.Size = new Size(0x75, 40);
            this.pnlFinishLater.TabIndex = 3;
            this.BackColor = Color.FromArgb(0xdf, 0xdb, 0xd9);
            base.Controls.Add(this.pnlFinishLater);
            this.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Name = "SetupCentralHubButtonBar";
            base.Size = new Size(0x83, 40);
            this.pnlFinishLater.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
