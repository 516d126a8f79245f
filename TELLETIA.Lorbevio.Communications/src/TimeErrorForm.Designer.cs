namespace TELLETIA.Lorbevio.Communications
{
    partial class TimeErrorForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label_Header = new System.Windows.Forms.Label();
            this.label_TimeOnControl = new System.Windows.Forms.Label();
            this.label_ControlTime = new System.Windows.Forms.Label();
            this.label_TimeOnComputer = new System.Windows.Forms.Label();
            this.label_ComputerTime = new System.Windows.Forms.Label();
            this.checkBox_IgnoreInFuture = new System.Windows.Forms.CheckBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Header
            // 
            this.label_Header.Location = new System.Drawing.Point(12, 12);
            this.label_Header.Name = "label_Header";
            this.label_Header.Size = new System.Drawing.Size(360, 32);
            this.label_Header.TabIndex = 0;
            // 
            // label_TimeOnControl
            // 
            this.label_TimeOnControl.Location = new System.Drawing.Point(12, 56);
            this.label_TimeOnControl.Name = "label_TimeOnControl";
            this.label_TimeOnControl.Size = new System.Drawing.Size(150, 20);
            this.label_TimeOnControl.TabIndex = 1;
            // 
            // label_ControlTime
            // 
            this.label_ControlTime.Location = new System.Drawing.Point(168, 56);
            this.label_ControlTime.Name = "label_ControlTime";
            this.label_ControlTime.Size = new System.Drawing.Size(204, 20);
            this.label_ControlTime.TabIndex = 2;
            // 
            // label_TimeOnComputer
            // 
            this.label_TimeOnComputer.Location = new System.Drawing.Point(12, 80);
            this.label_TimeOnComputer.Name = "label_TimeOnComputer";
            this.label_TimeOnComputer.Size = new System.Drawing.Size(150, 20);
            this.label_TimeOnComputer.TabIndex = 3;
            // 
            // label_ComputerTime
            // 
            this.label_ComputerTime.Location = new System.Drawing.Point(168, 80);
            this.label_ComputerTime.Name = "label_ComputerTime";
            this.label_ComputerTime.Size = new System.Drawing.Size(204, 20);
            this.label_ComputerTime.TabIndex = 4;
            // 
            // checkBox_IgnoreInFuture
            // 
            this.checkBox_IgnoreInFuture.Location = new System.Drawing.Point(12, 108);
            this.checkBox_IgnoreInFuture.Name = "checkBox_IgnoreInFuture";
            this.checkBox_IgnoreInFuture.Size = new System.Drawing.Size(360, 20);
            this.checkBox_IgnoreInFuture.TabIndex = 5;
            this.checkBox_IgnoreInFuture.UseVisualStyleBackColor = true;
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(216, 140);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 6;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(297, 140);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 7;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // TimeErrorForm
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(384, 175);
            this.Controls.Add(this.label_Header);
            this.Controls.Add(this.label_TimeOnControl);
            this.Controls.Add(this.label_ControlTime);
            this.Controls.Add(this.label_TimeOnComputer);
            this.Controls.Add(this.label_ComputerTime);
            this.Controls.Add(this.checkBox_IgnoreInFuture);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeErrorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label_Header;
        private System.Windows.Forms.Label label_TimeOnControl;
        private System.Windows.Forms.Label label_ControlTime;
        private System.Windows.Forms.Label label_TimeOnComputer;
        private System.Windows.Forms.Label label_ComputerTime;
        private System.Windows.Forms.CheckBox checkBox_IgnoreInFuture;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
    }
}
