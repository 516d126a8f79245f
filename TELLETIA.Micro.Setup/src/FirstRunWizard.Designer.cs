namespace TELLETIA.Micro.Setup
{
    partial class FirstRunWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel_PageArea;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Next;
        private System.Windows.Forms.Button button_Back;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirstRunWizard));
            this.panel_PageArea = new System.Windows.Forms.Panel();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Next = new System.Windows.Forms.Button();
            this.button_Back = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // panel_PageArea
            // 
            this.panel_PageArea.AccessibleDescription = null;
            this.panel_PageArea.AccessibleName = null;
            resources.ApplyResources(this.panel_PageArea, "panel_PageArea");
            this.panel_PageArea.BackColor = System.Drawing.SystemColors.Window;
            this.panel_PageArea.BackgroundImage = null;
            this.panel_PageArea.Font = null;
            this.panel_PageArea.Name = "panel_PageArea";
            // 
            // button_Cancel
            // 
            this.button_Cancel.AccessibleDescription = null;
            this.button_Cancel.AccessibleName = null;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.BackgroundImage = null;
            this.button_Cancel.Font = null;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_Next
            // 
            this.button_Next.AccessibleDescription = null;
            this.button_Next.AccessibleName = null;
            resources.ApplyResources(this.button_Next, "button_Next");
            this.button_Next.BackgroundImage = null;
            this.button_Next.Font = null;
            this.button_Next.Name = "button_Next";
            this.button_Next.UseVisualStyleBackColor = true;
            this.button_Next.Click += new System.EventHandler(this.button_Next_Click);
            // 
            // button_Back
            // 
            this.button_Back.AccessibleDescription = null;
            this.button_Back.AccessibleName = null;
            resources.ApplyResources(this.button_Back, "button_Back");
            this.button_Back.BackgroundImage = null;
            this.button_Back.Font = null;
            this.button_Back.Name = "button_Back";
            this.button_Back.UseVisualStyleBackColor = true;
            this.button_Back.Click += new System.EventHandler(this.button_Back_Click);
            // 
            // FirstRunWizard
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this.button_Back);
            this.Controls.Add(this.button_Next);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.panel_PageArea);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FirstRunWizard";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
