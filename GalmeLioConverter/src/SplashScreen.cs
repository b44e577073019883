/*
 * Borderless start-up window with the program name and version, shown by MainWindow_Load for two
 * seconds while the main window is hidden.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GalmeLioConverter
{
    public class SplashScreen : Form
    {
        public SplashScreen()
        {
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Font = new Font(FontFamily.GenericSansSerif, 14);
            label.Text = Version.ProgramName() + "\nVersion " + Version.VersionString();
            Controls.Add(label);

            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 200);
            ShowInTaskbar = false;
        }

        /// <summary>
        /// The caller sleeps right after Refresh, so the window must be painted here: under Mono
        /// the paint messages are only handled by pumping them.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            Application.DoEvents();
        }
    }
}
