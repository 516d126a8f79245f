namespace TELLETIA.Lorbevio.DataImporters.Danish
{
    partial class DanishXLSXIdentificationOptionsForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DanishXLSXIdentificationOptionsForm));
            this.labelElectronicIDPrefix = new System.Windows.Forms.Label();
            this.textBoxElectronicIDPrefix = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelElectronicIDPrefix
            // 
            resources.ApplyResources(this.labelElectronicIDPrefix, "labelElectronicIDPrefix");
            this.labelElectronicIDPrefix.Name = "labelElectronicIDPrefix";
            // 
            // textBoxElectronicIDPrefix
            // 
            resources.ApplyResources(this.textBoxElectronicIDPrefix, "textBoxElectronicIDPrefix");
            this.textBoxElectronicIDPrefix.MaxLength = 16;
            this.textBoxElectronicIDPrefix.Name = "textBoxElectronicIDPrefix";
            // 
            // DanishXLSXIdentificationOptionsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.textBoxElectronicIDPrefix);
            this.Controls.Add(this.labelElectronicIDPrefix);
            this.Name = "DanishXLSXIdentificationOptionsForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelElectronicIDPrefix;
        private System.Windows.Forms.TextBox textBoxElectronicIDPrefix;
    }
}
