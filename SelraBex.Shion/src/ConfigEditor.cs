/*
 * A fixed-size dialog where the user edits the Form1.config object in a property grid. Pressing OK
 * shows a notice about Server settings, saves the configuration through Form1.SaveConfig and
 * closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelraBex.Shion
{
    public class ConfigEditor : Form
    {
        private Button button1;
        private PropertyGrid propertyGrid1;
        private IContainer components = null;

        public ConfigEditor()
        {
            InitializeComponent();
            // The grid shows the object that Form1.config holds when the dialog is built.
            propertyGrid1.SelectedObject = Form1.config;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            button1 = new Button();
            propertyGrid1 = new PropertyGrid();
            SuspendLayout();
            // 
            // button1
            // 
            button1.Location = new Point(358, 481);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 0;
            button1.Text = "OK";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // propertyGrid1
            // 
            propertyGrid1.Location = new Point(12, 12);
            propertyGrid1.Name = "propertyGrid1";
            propertyGrid1.Size = new Size(421, 463);
            propertyGrid1.TabIndex = 1;
            // 
            // ConfigEditor
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(445, 516);
            Controls.Add(propertyGrid1);
            Controls.Add(button1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConfigEditor";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Config Editor";
            Load += new EventHandler(ConfigEditor_Load);
            ResumeLayout(false);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Changes in the Server area will change on next restart.", "Shion", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Saving waits until the user dismisses the modal notice.
            Form1.SaveConfig();
            Close();
        }

        private void ConfigEditor_Load(object sender, EventArgs e)
        {

        }
    }
}
