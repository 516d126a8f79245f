using System.Collections.Generic;

namespace TELLETIA.Lorbevio.DataImporters.Spainish
{
    /// <summary>
    /// The sheet form with the column that holds the national numbers.
    /// </summary>
    public partial class SpanishXLSXIdentificationOptionsForm : XLSXOptionsForm
    {
        /// <summary>
        /// The control counts columns from 1 and the options from 0.
        /// </summary>
        public new SpanishXLSXIdentificationOptions Options => new SpanishXLSXIdentificationOptions()
        {
            SheetName = base.Options.SheetName,
            BrandNumberColumn = (int)numericUpDownBrandNumberColumn.Value - 1
        };

        public SpanishXLSXIdentificationOptionsForm(Dictionary<string, string> SheetNameColumnNamesDict)
            : base(SheetNameColumnNamesDict)
        {
            this.InitializeComponent();
        }
    }
}
