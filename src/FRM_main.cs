using System.Windows.Forms;

namespace ZalraNia {
    /// <summary>
    /// Shows the collected log after a failed launch, so the user can copy it for support.
    /// </summary>
    public partial class FRM_main : Form {

        public FRM_main() {
            InitializeComponent();
            TB_log.Text = Debug.GetLogText();
        }

    }
}
