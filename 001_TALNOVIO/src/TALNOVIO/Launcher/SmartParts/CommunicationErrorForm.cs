/*
 * Three-button dialog (Retry, Skip, Exit) whose designer-assigned DialogResults (Retry, OK and
 * Cancel) tell the caller which button was chosen; the constructor only restyles it.
 */
using System.Windows.Forms;
using System.ComponentModel;

using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.SmartParts
{
    [DesignerCategory("Form")]
    public partial class CommunicationErrorForm : SubWindowBorderForm
    {
        /// <summary>
        /// The main constructor that calls InitializeComponent.
        /// </summary>
        public CommunicationErrorForm()
        {
            // Must run first because it creates the buttons that the skin calls below use, and the
            // colors set after it replace the designer's BackColor.
            InitializeComponent();
            this.BackColor = Constants.ColorConstants.Background;
            this.ForeColor = Constants.ColorConstants.Foreground;

            // apply images
            RetryButton.setButtonSkinImage(TALNOVIO.Launcher.Properties.Resources.ButtonImage);
            SkipButton.setButtonSkinImage(TALNOVIO.Launcher.Properties.Resources.ButtonImage);
            ExitButton.setButtonSkinImage(TALNOVIO.Launcher.Properties.Resources.ButtonImage);
        }//CommuncationErrorForm
    }//~CommuncationErrorForm
}
