namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
    partial class SpanishXLSXIdentificationOptionsForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpanishXLSXIdentificationOptionsForm));
            this.labelBrandNumberColumn = new System.Windows.Forms.Label();
            this.numericUpDownBrandNumberColumn = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBrandNumberColumn)).BeginInit();
            this.SuspendLayout();
            // 
            // labelBrandNumberColumn
            // 
            resources.ApplyResources(this.labelBrandNumberColumn, "labelBrandNumberColumn");
            this.labelBrandNumberColumn.Name = "labelBrandNumberColumn";
            // 
            // numericUpDownBrandNumberColumn
            // 
            resources.ApplyResources(this.numericUpDownBrandNumberColumn, "numericUpDownBrandNumberColumn");
            this.numericUpDownBrandNumberColumn.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBrandNumberColumn.Name = "numericUpDownBrandNumberColumn";
            this.numericUpDownBrandNumberColumn.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // SpanishXLSXIdentificationOptionsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.numericUpDownBrandNumberColumn);
            this.Controls.Add(this.labelBrandNumberColumn);
            this.Name = "SpanishXLSXIdentificationOptionsForm";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBrandNumberColumn)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelBrandNumberColumn;
        private System.Windows.Forms.NumericUpDown numericUpDownBrandNumberColumn;
    }
}
