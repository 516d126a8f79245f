namespace TELLETIA.Micro.Setup.SetupSteps
{
    partial class ProductEULAPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox eulaBox;
        private System.Windows.Forms.Label label_EULATitle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductEULAPage));
            this.eulaBox = new System.Windows.Forms.RichTextBox();
            this.label_EULATitle = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // eulaBox
            // 
            this.eulaBox.AccessibleDescription = null;
            this.eulaBox.AccessibleName = null;
            resources.ApplyResources(this.eulaBox, "eulaBox");
            this.eulaBox.BackColor = System.Drawing.SystemColors.Window;
            this.eulaBox.BackgroundImage = null;
            this.eulaBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.eulaBox.Font = null;
            this.eulaBox.Name = "eulaBox";
            this.eulaBox.ReadOnly = true;
            // 
            // label_EULATitle
            // 
            this.label_EULATitle.AccessibleDescription = null;
            this.label_EULATitle.AccessibleName = null;
            resources.ApplyResources(this.label_EULATitle, "label_EULATitle");
            this.label_EULATitle.Name = "label_EULATitle";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.Font = null;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // ProductEULAPage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label_EULATitle);
            this.Controls.Add(this.eulaBox);
            this.Font = null;
            this.Name = "ProductEULAPage";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
