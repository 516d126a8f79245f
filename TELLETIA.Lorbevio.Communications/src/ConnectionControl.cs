using System.Windows.Forms;
using TELLETIA.Micro.Data;

namespace TELLETIA.Lorbevio.Communications
{
    /// <summary>
    /// The base of the controller connection dialogs: a header, a progress bar, a result picture,
    /// and Start and Cancel buttons that each dialog wires to its provider.
    /// </summary>
    public partial class ConnectionControl : Form
    {
        protected CommunicationDirections iDirection;
        protected AnimalCollection iAnimalCollection;
        protected bool iConnectAndUpload;

        public ConnectionControl()
        {
            InitializeComponent();
        }
    }
}
