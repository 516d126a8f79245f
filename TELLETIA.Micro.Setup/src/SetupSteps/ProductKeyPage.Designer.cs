namespace TELLETIA.Micro.Setup.SetupSteps
{
    partial class ProductKeyPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_Header;
        private System.Windows.Forms.Label label_IntroductionText;
        private System.Windows.Forms.Label label_ProductKey;
        private System.Windows.Forms.TextBox textBox_ProductKey;
        private System.Windows.Forms.PictureBox pictureBox_ProductKeyValidation;
        private System.Windows.Forms.PictureBox pictureBox2;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductKeyPage));
            this.label_Header = new System.Windows.Forms.Label();
            this.label_IntroductionText = new System.Windows.Forms.Label();
            this.label_ProductKey = new System.Windows.Forms.Label();
            this.textBox_ProductKey = new System.Windows.Forms.TextBox();
            this.pictureBox_ProductKeyValidation = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ProductKeyValidation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // label_Header
            // 
            resources.ApplyResources(this.label_Header, "label_Header");
            this.label_Header.Name = "label_Header";
            // 
            // label_IntroductionText
            // 
            resources.ApplyResources(this.label_IntroductionText, "label_IntroductionText");
            this.label_IntroductionText.Name = "label_IntroductionText";
            // 
            // label_ProductKey
            // 
            resources.ApplyResources(this.label_ProductKey, "label_ProductKey");
            this.label_ProductKey.Name = "label_ProductKey";
            // 
            // textBox_ProductKey
            // 
            resources.ApplyResources(this.textBox_ProductKey, "textBox_ProductKey");
            this.textBox_ProductKey.Name = "textBox_ProductKey";
            this.textBox_ProductKey.TextChanged += new System.EventHandler(this.textBox_ProductKey_TextChanged);
            // 
            // pictureBox_ProductKeyValidation
            // 
            resources.ApplyResources(this.pictureBox_ProductKeyValidation, "pictureBox_ProductKeyValidation");
            this.pictureBox_ProductKeyValidation.Image = global::TELLETIA.Micro.Setup.Properties.Resources.Critical;
            this.pictureBox_ProductKeyValidation.Name = "pictureBox_ProductKeyValidation";
            this.pictureBox_ProductKeyValidation.TabStop = false;
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = global::TELLETIA.Micro.Setup.Properties.Resources.TELLETIALorbevioLogo;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // ProductKeyPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox_ProductKeyValidation);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.textBox_ProductKey);
            this.Controls.Add(this.label_ProductKey);
            this.Controls.Add(this.label_IntroductionText);
            this.Controls.Add(this.label_Header);
            this.Name = "ProductKeyPage";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_ProductKeyValidation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
