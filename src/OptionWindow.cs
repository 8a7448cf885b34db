/*
 * Shows the settings in a PropertyGrid dialog. The constructor binds the grid to the object
 * returned by the parent's Option property, so edits change that object as they are made. Apply
 * hands it to the parent's ApplyOptions, and GetOptionData returns it to the caller.
 */
using System;
using System.Windows.Forms;

namespace LaUnch
{
    public class OptionWindow : Form
    {
        private System.Windows.Forms.PropertyGrid property;
        private System.ComponentModel.Container components = null;

        private Button apply;
        private Button cancel;
        private Button ok;

        MainForm parentForm;
        OptionData option = new OptionData();

        public OptionWindow(MainForm parent)
        {
            InitializeComponent();

            // The field initializer's fresh OptionData is replaced here by the parent's object.
            this.option = parent.Option;
            this.property.SelectedObject = this.option;

            this.parentForm = parent;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.property = new System.Windows.Forms.PropertyGrid();
            this.apply = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // property
            // 
            this.property.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.property.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.property.Location = new System.Drawing.Point(0, 0);
            this.property.Name = "property";
            this.property.Size = new System.Drawing.Size(342, 388);
            this.property.TabIndex = 0;
            this.property.ToolbarVisible = false;
            // 
            // apply
            // 
            this.apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.apply.Location = new System.Drawing.Point(158, 396);
            this.apply.Name = "apply";
            this.apply.Size = new System.Drawing.Size(80, 24);
            this.apply.TabIndex = 22;
            this.apply.Text = "適用";
            this.apply.Click += new System.EventHandler(this.apply_Click);
            // 
            // cancel
            // 
            this.cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(246, 396);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(80, 24);
            this.cancel.TabIndex = 21;
            this.cancel.Text = "キャンセル";
            // 
            // ok
            // 
            this.ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok.Location = new System.Drawing.Point(70, 396);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(80, 24);
            this.ok.TabIndex = 20;
            this.ok.Text = "OK";
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // OptionWindow
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(342, 423);
            this.Controls.Add(this.apply);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.property);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionWindow";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "オプション";
            this.ResumeLayout(false);

        }

        private void ok_Click(object sender, EventArgs e)
        {

        }

        private void apply_Click(object sender, EventArgs e)
        {
            this.parentForm.ApplyOptions(this.option);
        }

        public OptionData GetOptionData()
        {
            return this.option;
        }
    }

}
