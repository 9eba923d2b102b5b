/*
 * Drives the main window's licence jobs through WindowDriver.Run. Activate opens the activation
 * wizard, runs a script of page steps on it and cancels it, while each message box raised along
 * the way is answered with OK and its caption kept in mCaptions. Both activation tests expect
 * refusals and a licence still of type Trial. The update test reads the update dialog's message,
 * and the error report test reads the report's saved path from a message box and checks the file's
 * text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Xunit;
using static TechWriter.Tests.WindowDriver;

namespace TechWriter.Tests
{
    /// <summary>Help/File menu licence jobs: the activation wizard, refused (no licence server here); Check for Updates and Send Error Report, on the vendor services stand-in.</summary>
    public class JobsLicenceTests
    {
        /// <summary>
        /// Captions in the order the boxes were seen; xUnit builds a new instance per test, so each
        /// test starts with an empty list.
        /// </summary>
        private readonly List<string> mCaptions = new List<string>();

        /// <summary>Opens Activate License... and runs script on the wizard, then cancels it; records every message box caption.</summary>
        private IProductLicense Activate(Action<ActivationWizard> script)
        {
            IProductLicense license = null;
            var seen = new HashSet<Form>();
            var timer = new Timer { Interval = 150 };
            // Message boxes the pages show from their workers' threads; the driver answers this thread's.
            timer.Tick += (s, e) =>
            {
                // Only forms owned by another thread (InvokeRequired) are handled here; seen stops
                // a box still visible on the next 150 ms tick from being recorded twice.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.InvokeRequired && f.GetType().Name == "MessageBoxForm" && f.Modal && f.Visible && seen.Add(f)).ToList())
                {
                    mCaptions.Add(box.Text);
                    // The close is posted to the box's own thread, which owns the form.
                    box.BeginInvoke((Action)(() => box.DialogResult = DialogResult.OK));
                }
            };
            Run(null, form =>
            {
                // Started before the menu click so it is already polling while the wizard runs;
                // the licence field is read after the click returns.
                timer.Start();
                Click(form, "mActivateLicenseItem");
                timer.Dispose();
                license = Get<IProductLicense>(form, "mLicense");
            }, dialog =>
            {
                if (dialog is ActivationWizard wizard)
                {
                    // Cancel sits in finally, so the wizard is closed even when an assertion in
                    // the script throws.
                    wizard.BeginInvoke((Action)(() => { try { script(wizard); } finally { Click(wizard, "Cancel"); } }));
                    return true;
                }
                // Other dialogs that open while a wizard is up only have their caption recorded.
                if (Application.OpenForms.OfType<ActivationWizard>().Any()) mCaptions.Add(dialog.Text);
                return false;
            });
            return license;
        }

        /// <summary>
        /// Clicks the button, then asserts the page index; a refused step leaves the index
        /// unchanged, as Next(wizard, 0) expects.
        /// </summary>
        private static void Next(ActivationWizard wizard, int page, string button = "&Next >")
        {
            Click(wizard, button);
            Assert.Equal(page, wizard.CurrentPageIndex);
        }

        [Fact]
        public void OnlineActivationIsRefused()
        {
            var license = Activate(wizard =>
            {
                Get<TextBox>(wizard.Pages[0], "mSerialBox").Text = "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY-ZABCD";
                Next(wizard, 0);
                wizard.CurrentPageIndex = 1;   // where a valid serial number leads; none is made here
                Get<RadioButton>(wizard.Pages[1], "mOnlineActivation").Checked = true;
                Next(wizard, 2);
                Get<TextBox>(wizard.Pages[2], "mEmailBox").Text = "writer@example.com";
                Get<TextBox>(wizard.Pages[2], "mPasswordBox").Text = "secret";
                Next(wizard, 2);
                wizard.OnPageNext();            // where an account the server accepted leads
                Next(wizard, 3, "&Finish");
            });
            // One caption per refused step: the serial number on page 0, then the account check on
            // Next and again on Finish.
            Assert.Equal(new[] { "Invalid Serial Number", "Unable to verify account", "Unable to verify account" }, mCaptions);
            Assert.Equal(LicenseType.Trial, license.LicenseType);
        }

        [Fact]
        public void ManualKeyThatDoesNotValidateIsRefused()
        {
            var license = Activate(wizard =>
            {
                wizard.CurrentPageIndex = 1;
                Get<RadioButton>(wizard.Pages[1], "mManualActivation").Checked = true;
                Next(wizard, 4);
                Assert.NotEmpty(Get<TextBox>(wizard.Pages[4], "mMachineIdBox").Text);
                Next(wizard, 5);
                // Four dot-separated fields, each the Base64 of its UTF-16 text, followed by a
                // fixed last part.
                Get<TextBox>(wizard.Pages[5], "mKeyBox").Text = string.Join(".", new[] { "TECHWRITER", "STE", "2030-01-01", "writer@example.com" }
                    .Select(v => Convert.ToBase64String(Encoding.Unicode.GetBytes(v)))) + ".AAAA";
                Next(wizard, 5, "&Finish");
            });
            Assert.Equal(new[] { "Invalid License Key" }, mCaptions);
            Assert.Equal(LicenseType.Trial, license.LicenseType);
        }

        [Fact]
        public void CheckForUpdatesFindsNoNewerBuild()
        {
            string message = null;
            Run(null, form => Click(form, "mUpdateItem"), dialog =>
            {
                // Only UpdateDialog's label text is kept; any other dialog leaves message as it
                // was.
                message = dialog is UpdateDialog ? Get<Label>(dialog, "mMessage").Text : message;
                return false;
            });
            Assert.Equal("There are no new updates at this time.", message);
        }

        [Fact]
        public void SendErrorReportLeavesTheReportWithTheServer()
        {
            string status = null;
            Run(null, form => new ExceptionDialog(new InvalidOperationException("XPS writer missing"), "Ann Lee", "ann@example.com").ShowDialog(), dialog =>
            {
                if (dialog is ExceptionDialog) dialog.BeginInvoke((Action)(() => Click(dialog, "mOkayButton")));
                // The ?? keeps the first message box text, read from that box's private
                // msgbox_text field.
                status = status ?? (dialog.GetType().Name == "MessageBoxForm" ? Get<string>(dialog, "msgbox_text") : null);
                return dialog is ExceptionDialog;
            });
            // The regex takes the path between "kept as " and the final period, so "...kept as
            // /tmp/r.txt." gives /tmp/r.txt; that file must hold the exception message.
            Assert.Contains("SendMessage: XPS writer missing", File.ReadAllText(Regex.Match(status, "kept as (.+)\\.$").Groups[1].Value));
        }
    }
}
