using System.Collections.Generic;
using TELLETIA.Lorbevio.DataImporters.Spainish;

namespace TELLETIA.Lorbevio.DataImporters.Danish
{
    /// <summary>
    /// The sheet and national-number column form with the prefix of the electronic ids. The text
    /// box takes at most 16 characters, the length of an electronic id.
    /// </summary>
    public partial class DanishXLSXIdentificationOptionsForm : SpanishXLSXIdentificationOptionsForm
    {
        public new DanishXLSXIdentificationOptions Options => new DanishXLSXIdentificationOptions()
        {
            SheetName = base.Options.SheetName,
            BrandNumberColumn = base.Options.BrandNumberColumn,
            ElectronicIDPrefix = textBoxElectronicIDPrefix.Text
        };

        public DanishXLSXIdentificationOptionsForm(Dictionary<string, string> SheetNameColumnNamesDict)
            : base(SheetNameColumnNamesDict)
        {
            this.InitializeComponent();
        }
    }
}
