/*
 * Builds the dialog text from the executing assembly's version and the licence. A trial shows its
 * day number, rounded up. Any other licence type shows the user name and the SupportExpires
 * setting of the product. The form uses fixed pixel positions and does not auto-size.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Help > About: product, version and the licence in use.
    /// </summary>
    public class AboutDialog : Form
    {
        public AboutDialog(IProductLicense license, ILicensedProduct product)
        {
            System.Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            string text = string.Format("TechWriter 20{0} Standard\nRelease {1}.{2} Build {3}\n\n", ver.Major, ver.Minor, ver.Revision, ver.Build);
            if (license.LicenseType == LicenseType.Trial)
                text += string.Format("Trial version, day {0}", System.Math.Ceiling(license.TrialDays));
            else
                text += string.Format("Licensed to {0}\nSupport expires on {1}", license.UserName, product.Settings["SupportExpires"]);
            Text = "About TechWriter";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(340, 150);
            Label label = new Label();
            label.Text = text;
            label.SetBounds(12, 12, 316, 90);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(253, 115);
            Controls.Add(label);
            Controls.Add(ok);
            // The one button serves as both accept and cancel, so Enter and Esc both close the
            // dialog with OK.
            AcceptButton = CancelButton = ok;
        }
    }
}
