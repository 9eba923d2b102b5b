/*
 * Shown after a failure, this form lets the user send the exception details to a crash-report web
 * service, optionally with a request to open a support case. The constructor unwraps the exception
 * it is given and fills in the contact boxes. SendReport checks the contact fields only when the
 * support-case box is ticked, builds the request from the stored exception and the current
 * license, and calls the service on the UI thread. The send button closes the dialog with OK
 * whenever SendReport returns true, and SOAP or web errors also return true, so a failed delivery
 * does not keep the dialog open.
 */
using Jaltetor.TechWriter.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Web.Services.Protocols;
using Jaltetor.TechWriter.CrashReport;

namespace Jaltetor.TechWriter
{
  public class ExceptionDialog : System.Windows.Forms.Form
  {
    /// <summary>
    /// Set once in the constructor and read only by SendReport, which takes its stack trace,
    /// message, source and type name for the report.
    /// </summary>
    private Exception mFatalException;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox mSeparator2;
    private System.Windows.Forms.Label mHeading;
    private System.Windows.Forms.Button mOkayButton;
    private System.Windows.Forms.Button mCancelButton;
    private System.Windows.Forms.Panel mHeadingPanel;
    private System.Windows.Forms.Label mPart1;
    private System.Windows.Forms.Label mPart2;
    private System.Windows.Forms.Label mPart3;
    private System.Windows.Forms.LinkLabel mDataLink;
    private System.Windows.Forms.LinkLabel mWhyLink;
    private System.Windows.Forms.CheckBox mOpenCase;
    private System.Windows.Forms.TextBox mUserName;
    private System.Windows.Forms.Label mUserNameLabel;
    private System.Windows.Forms.Label mEmailLabel;
    private System.Windows.Forms.TextBox mEmail;
    private System.Windows.Forms.Label mPart4;

    /// <summary>
    /// Passes null for the exception, name and email, so the name box can only be filled from a
    /// full license.
    /// </summary>
    public ExceptionDialog()
      : this(null, null, null)
    {
    }

    public ExceptionDialog( Exception ex) : this(ex, null, null)
    {
    }

    public ExceptionDialog(Exception ex, string name, string email)
    {
      // The two wrapper types are replaced by their InnerException so the report describes the
      // underlying failure; any other exception, or null, is stored as given.
      ThreadException tex = ex as ThreadException;
      BackgroundException bex = ex as BackgroundException;

      if (tex != null) {
        mFatalException = tex.InnerException;
      } else if (bex != null) {
        mFatalException = bex.InnerException;
      } else {
        mFatalException = ex;
      }

      // Must run before the lines below, because it creates the text boxes and the check box they
      // set.
      InitializeComponent();
      TechWriterLicense license = MainForm.License;
      // A non-empty name passed in wins and brings the email with it. Otherwise a full license
      // fills only the name box and leaves the email empty. Any other license type, or no license,
      // leaves both boxes blank.
      if (name != null && name.Length > 0) {
        mUserName.Text = name;
        mEmail.Text = email;
      } else if (license != null && license.LicenseType == LicenseType.Full) {
        mUserName.Text = license.UserName;
      }
      // The box starts unchecked, so this change fires mOpenCase_CheckedChanged, which enables
      // both contact boxes.
      mOpenCase.Checked = true;
    }
 
    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    private void mDataLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Both links open the same page with the system's default handler for the address.
      System.Diagnostics.Process.Start("http://www.vendor.example/error-reports.aspx");
    }

    private void mWhyLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      System.Diagnostics.Process.Start("http://www.vendor.example/error-reports.aspx");
    }

    /// <summary>
    /// SendReport returns false only when a contact check fails, so the dialog stays open and the
    /// user can correct the fields and press again.
    /// </summary>
    private void mOkayButton_Click(object sender, EventArgs e)
    {
      if (SendReport()) {
        DialogResult = DialogResult.OK;
        Close();
      }
    }

    private void mCancelButton_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private bool SendReport()
    {
      // The contact checks run only when a case is requested; with the box cleared, the request
      // carries no contact name or email.
      if (mOpenCase.Checked) {

        // Check to see if contact information is complete.
        if (mUserName.Text == null || mUserName.Text.Trim().Length == 0) {
          MessageBox.Show(
            "A contact name is required to open up a support case.",
            "Incomplete Contact Information",
            MessageBoxButtons.OK,
            MessageBoxIcon.Asterisk);
          return false;
        }

        // Trim removes the outer spaces and the split needs at least one inner space. For example,
        // "Ann Lee" gives two parts and passes, while "Ann" gives one part and is rejected.
        string[] parts = mUserName.Text.Trim().Split(' ');
        if (parts.Length < 2) {
          MessageBox.Show(
            "Contact name must include both first and last name.",
            "Incomplete Contact Information",
            MessageBoxButtons.OK,
            MessageBoxIcon.Asterisk);
          return false;
        }

        if (mEmail.Text == null || mEmail.Text.Trim().Length == 0) {
          MessageBox.Show(
            "An email address is required to open up a support case.",
            "Incomplete Contact Information",
            MessageBoxButtons.OK,
            MessageBoxIcon.Asterisk);
          return false;
        }

        Regex re = new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
        if (!re.IsMatch(mEmail.Text)) {
          MessageBox.Show(
            "Please check your email address. The syntax appears to be invalid.",
            "Incomplete Contact Information",
            MessageBoxButtons.OK,
            MessageBoxIcon.Asterisk);
          return false;
        }
      }

      TechWriterLicense license = MainForm.License;
      Version ver = Assembly.GetExecutingAssembly().GetName().Version;
      string version = string.Format("{0}.{1}.{2} Build {3}",
        ver.Major, ver.Minor, ver.Revision, ver.Build);
      string productName = "TechWriter Standard";

      // The reported user name always comes from the license, not from the name box; the box text
      // is sent only as the contact name, and only when a case is opened.
      string userName = license == null ? "(unknown)" : license.UserName;
      string stackTrace = mFatalException.StackTrace;
      string message = mFatalException.Message;
      string source = mFatalException.Source;
      string category = mFatalException.GetType().Name;

      CrashReport.CrashReport send = new CrashReport.CrashReport();
      // An unset proxy falls back to the system default, and the proxy that ends up set is given
      // the current user's default credentials, so a proxy that requires a login can pass the
      // request.
      if (send.Proxy == null) {
        send.Proxy = WebRequest.DefaultWebProxy;
      }
      if (send.Proxy != null) {
        send.Proxy.Credentials = CredentialCache.DefaultCredentials;
      }

      // The user agent ends in "TRIAL" for a trial license or a missing one, and in the license
      // key otherwise.
      send.UserAgent = "TECHWRITER " + (license == null || license.LicenseType == LicenseType.Trial ?
        "TRIAL" : license.LicenseKey);

      try {
        SendRequestType sendRequest = new SendRequestType();
        sendRequest.SendProductCode = "TECHWRITER";
        sendRequest.SendProductName = productName;
        sendRequest.SendProductVersion = version;
        sendRequest.SendUserName = userName;
        sendRequest.SendStackTrace = stackTrace;
        sendRequest.SendMessage = message;
        sendRequest.SendSource = source;
        sendRequest.SendExceptionCategory = category;
        sendRequest.SendOpenCase = mOpenCase.Checked;
        if (sendRequest.SendOpenCase) {
          sendRequest.SendContactEmail = mEmail.Text;
          sendRequest.SendContactName = mUserName.Text;
        }

        // Send blocks the UI thread. The wait cursor shows this, and the finally block restores
        // the cursor if Send throws.
        this.Cursor = Cursors.WaitCursor;
        SendResponseType sendResponse = send.Send(sendRequest);
        this.Cursor = this.DefaultCursor;
        // Hiding the form and pumping pending messages takes the dialog off the screen before a
        // page or the status box opens.
        this.Visible = false;
        Application.DoEvents();

        string action = sendResponse.SendAction;

        if (action != null && action.StartsWith("http://")) {
          System.Diagnostics.Process.Start(action);
        } else {
          MessageBox.Show(
            sendResponse.SendStatus,
            "TechWriter",
            MessageBoxButtons.OK,
            MessageBoxIcon.Asterisk);
        }
        return true;

      } catch (SoapException) {
        // A SOAP fault counts as done, like a network failure below, so the dialog closes without
        // a message.
        return true;

      } catch (WebException) {
        return true;
        
      } finally {
        this.Cursor = this.DefaultCursor;
      }
    }

    /// <summary>
    /// Enables the contact boxes only while a case is requested; the constructor's initial tick
    /// fires this once.
    /// </summary>
    private void mOpenCase_CheckedChanged(object sender, EventArgs e)
    {
      mEmail.Enabled = mOpenCase.Checked;
      mUserName.Enabled = mOpenCase.Checked;
    }

    private void InitializeComponent()
    {
      this.mSeparator2 = new System.Windows.Forms.GroupBox();
      this.mHeading = new System.Windows.Forms.Label();
      this.mOkayButton = new System.Windows.Forms.Button();
      this.mCancelButton = new System.Windows.Forms.Button();
      this.mHeadingPanel = new System.Windows.Forms.Panel();
      this.mPart1 = new System.Windows.Forms.Label();
      this.mPart2 = new System.Windows.Forms.Label();
      this.mPart3 = new System.Windows.Forms.Label();
      this.mDataLink = new System.Windows.Forms.LinkLabel();
      this.mWhyLink = new System.Windows.Forms.LinkLabel();
      this.mOpenCase = new System.Windows.Forms.CheckBox();
      this.mUserName = new System.Windows.Forms.TextBox();
      this.mUserNameLabel = new System.Windows.Forms.Label();
      this.mEmailLabel = new System.Windows.Forms.Label();
      this.mEmail = new System.Windows.Forms.TextBox();
      this.mPart4 = new System.Windows.Forms.Label();
      this.mHeadingPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // mSeparator2
      // 
      this.mSeparator2.Location = new System.Drawing.Point(0,56);
      this.mSeparator2.Name = "mSeparator2";
      this.mSeparator2.Size = new System.Drawing.Size(484,2);
      this.mSeparator2.TabIndex = 9;
      this.mSeparator2.TabStop = false;
      // 
      // mHeading
      // 
      this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.mHeading.Location = new System.Drawing.Point(14,15);
      this.mHeading.Name = "mHeading";
      this.mHeading.Size = new System.Drawing.Size(425,35);
      this.mHeading.TabIndex = 0;
      this.mHeading.Text = "TechWriter has encountered a problem and needs to close.  We are sorry for the in" +
          "convenience.";
      // 
      // mOkayButton
      // 
      this.mOkayButton.Location = new System.Drawing.Point(253,338);
      this.mOkayButton.Name = "mOkayButton";
      this.mOkayButton.Size = new System.Drawing.Size(103,23);
      this.mOkayButton.TabIndex = 105;
      this.mOkayButton.Text = "Send Error Report";
      this.mOkayButton.UseVisualStyleBackColor = true;
      this.mOkayButton.Click += new System.EventHandler(this.mOkayButton_Click);
      // 
      // mCancelButton
      // 
      this.mCancelButton.Location = new System.Drawing.Point(362,338);
      this.mCancelButton.Name = "mCancelButton";
      this.mCancelButton.Size = new System.Drawing.Size(77,23);
      this.mCancelButton.TabIndex = 106;
      this.mCancelButton.Text = "Don\'t Send";
      this.mCancelButton.UseVisualStyleBackColor = true;
      this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
      // 
      // mHeadingPanel
      // 
      this.mHeadingPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.mHeadingPanel.Controls.Add(this.mSeparator2);
      this.mHeadingPanel.Controls.Add(this.mHeading);
      this.mHeadingPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.mHeadingPanel.Location = new System.Drawing.Point(0,0);
      this.mHeadingPanel.Name = "mHeadingPanel";
      this.mHeadingPanel.Size = new System.Drawing.Size(456,58);
      this.mHeadingPanel.TabIndex = 107;
      // 
      // mPart1
      // 
      this.mPart1.AutoSize = true;
      this.mPart1.Location = new System.Drawing.Point(14,72);
      this.mPart1.Name = "mPart1";
      this.mPart1.Size = new System.Drawing.Size(425,13);
      this.mPart1.TabIndex = 108;
      this.mPart1.Text = "If you were in the middle of something, the information you were working on might" +
          " be lost.";
      // 
      // mPart2
      // 
      this.mPart2.AutoSize = true;
      this.mPart2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.mPart2.Location = new System.Drawing.Point(14,95);
      this.mPart2.Name = "mPart2";
      this.mPart2.Size = new System.Drawing.Size(214,13);
      this.mPart2.TabIndex = 109;
      this.mPart2.Text = "Please tell Jaltetor about this problem.";
      // 
      // mPart3
      // 
      this.mPart3.Location = new System.Drawing.Point(14,120);
      this.mPart3.Name = "mPart3";
      this.mPart3.Size = new System.Drawing.Size(425,32);
      this.mPart3.TabIndex = 110;
      this.mPart3.Text = "We have created an error report that you can send to help us improve TechWriter. " +
          " We will treat this report as confidential.";
      // 
      // mDataLink
      // 
      this.mDataLink.AutoSize = true;
      this.mDataLink.Location = new System.Drawing.Point(14,167);
      this.mDataLink.Name = "mDataLink";
      this.mDataLink.Size = new System.Drawing.Size(200,13);
      this.mDataLink.TabIndex = 111;
      this.mDataLink.TabStop = true;
      this.mDataLink.Text = "What data does this error report contain?";
      this.mDataLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mDataLink_LinkClicked);
      // 
      // mWhyLink
      // 
      this.mWhyLink.AutoSize = true;
      this.mWhyLink.Location = new System.Drawing.Point(14,195);
      this.mWhyLink.Name = "mWhyLink";
      this.mWhyLink.Size = new System.Drawing.Size(173,13);
      this.mWhyLink.TabIndex = 112;
      this.mWhyLink.TabStop = true;
      this.mWhyLink.Text = "Why should I send report to Jaltetor?";
      this.mWhyLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mWhyLink_LinkClicked);
      // 
      // mOpenCase
      // 
      this.mOpenCase.AutoSize = true;
      this.mOpenCase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.mOpenCase.Location = new System.Drawing.Point(17,255);
      this.mOpenCase.Name = "mOpenCase";
      this.mOpenCase.Size = new System.Drawing.Size(320,17);
      this.mOpenCase.TabIndex = 113;
      this.mOpenCase.Text = "Yes, I want to open a support case.  My contact information is:";
      this.mOpenCase.UseVisualStyleBackColor = true;
      this.mOpenCase.CheckedChanged += new System.EventHandler(this.mOpenCase_CheckedChanged);
      // 
      // mUserName
      // 
      this.mUserName.Location = new System.Drawing.Point(77,278);
      this.mUserName.Name = "mUserName";
      this.mUserName.Size = new System.Drawing.Size(201,20);
      this.mUserName.TabIndex = 114;
      // 
      // mUserNameLabel
      // 
      this.mUserNameLabel.AutoSize = true;
      this.mUserNameLabel.Location = new System.Drawing.Point(33,281);
      this.mUserNameLabel.Name = "mUserNameLabel";
      this.mUserNameLabel.Size = new System.Drawing.Size(38,13);
      this.mUserNameLabel.TabIndex = 115;
      this.mUserNameLabel.Text = "Name:";
      // 
      // mEmailLabel
      // 
      this.mEmailLabel.AutoSize = true;
      this.mEmailLabel.Location = new System.Drawing.Point(33,310);
      this.mEmailLabel.Name = "mEmailLabel";
      this.mEmailLabel.Size = new System.Drawing.Size(35,13);
      this.mEmailLabel.TabIndex = 117;
      this.mEmailLabel.Text = "Email:";
      // 
      // mEmail
      // 
      this.mEmail.Location = new System.Drawing.Point(77,304);
      this.mEmail.Name = "mEmail";
      this.mEmail.Size = new System.Drawing.Size(201,20);
      this.mEmail.TabIndex = 116;
      // 
      // mPart4
      // 
      this.mPart4.AutoSize = true;
      this.mPart4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.mPart4.Location = new System.Drawing.Point(14,231);
      this.mPart4.Name = "mPart4";
      this.mPart4.Size = new System.Drawing.Size(309,13);
      this.mPart4.TabIndex = 118;
      this.mPart4.Text = "Would you like to open a support case for this issue?";
      // 
      // ExceptionDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F,13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(456,373);
      this.Controls.Add(this.mPart4);
      this.Controls.Add(this.mEmailLabel);
      this.Controls.Add(this.mEmail);
      this.Controls.Add(this.mUserNameLabel);
      this.Controls.Add(this.mUserName);
      this.Controls.Add(this.mOpenCase);
      this.Controls.Add(this.mWhyLink);
      this.Controls.Add(this.mDataLink);
      this.Controls.Add(this.mPart3);
      this.Controls.Add(this.mPart2);
      this.Controls.Add(this.mPart1);
      this.Controls.Add(this.mOkayButton);
      this.Controls.Add(this.mCancelButton);
      this.Controls.Add(this.mHeadingPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ExceptionDialog";
      this.ShowIcon = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "TechWriter";
      this.mHeadingPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
 }
}
