/*
 * Wizard page for editing one REST method of a REST source: its URL template, method name and HTTP
 * verb. Bind data-binds the three inputs to the method object so each edit is written into it at
 * once, and it remembers the name and verb the method had on entry. IsValid checks the inputs in a
 * fixed order and rejects a name-and-verb pair already used by another method of the source.
 * Layout records the page and control widths once, and Resize then stretches the wide controls by
 * however much the page width changed. Leaving the URL box fills an empty method name from the
 * URL's last path segment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
    public class RestMethodPage : WizardPageBase
    {
        /// <summary>
        /// Read only by IsValid's duplicate scan, so it must hold a source with RestMethods before
        /// validation runs.
        /// </summary>
        private RestSource mSource;
        private RestSourceMethod mMethod;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Zero means the baseline sizes have not been captured yet; Layout sets them once and
        /// Resize measures from them.
        /// </summary>
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalFileWidth;
        private int mOriginalHintWidth;
        /// <summary>
        /// Name and verb as they were when Bind ran, used to recognise the method's own entry
        /// during the duplicate check.
        /// </summary>
        private string mOriginalName;
        private string mOriginalHttpMethod;

        private Label mRestUrlLabel;
        private TextBox mRestUrl;
        private OpenFileDialog mOpenFileDialog;
        private Label mHttpMethodLabel;
        private ComboBox mHttpMethod;
        private PictureBox mTemplateHintIcon;
        private Label mTemplateHint;
        private Label mMethodNameLabel;
        private TextBox mMethodName;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( RestMethodPage ) );
            this.mRestUrlLabel = new System.Windows.Forms.Label();
            this.mRestUrl = new System.Windows.Forms.TextBox();
            this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mHttpMethodLabel = new System.Windows.Forms.Label();
            this.mHttpMethod = new System.Windows.Forms.ComboBox();
            this.mTemplateHintIcon = new System.Windows.Forms.PictureBox();
            this.mTemplateHint = new System.Windows.Forms.Label();
            this.mMethodNameLabel = new System.Windows.Forms.Label();
            this.mMethodName = new System.Windows.Forms.TextBox();
            ( (System.ComponentModel.ISupportInitialize)( this.mTemplateHintIcon ) ).BeginInit();
            this.SuspendLayout();
            // 
            // mRestUrlLabel
            // 
            this.mRestUrlLabel.AutoSize = true;
            this.mRestUrlLabel.Location = new System.Drawing.Point( 12, 11 );
            this.mRestUrlLabel.Name = "mRestUrlLabel";
            this.mRestUrlLabel.Size = new System.Drawing.Size( 79, 13 );
            this.mRestUrlLabel.TabIndex = 0;
            this.mRestUrlLabel.Text = "URL Template:";
            // 
            // mRestUrl
            // 
            this.mRestUrl.Location = new System.Drawing.Point( 15, 27 );
            this.mRestUrl.Multiline = true;
            this.mRestUrl.Name = "mRestUrl";
            this.mRestUrl.Size = new System.Drawing.Size( 427, 30 );
            this.mRestUrl.TabIndex = 1;
            this.mRestUrl.TextChanged += new System.EventHandler( this.mRestUrl_TextChanged );
            this.mRestUrl.Leave += new System.EventHandler( this.mRestUrl_Leave );
            // 
            // mOpenFileDialog
            // 
            this.mOpenFileDialog.Filter = "XML files (*.xml)|*.xml|Text files (*.txt)|*.txt|All files (*.*)|*.*";
            // 
            // mHttpMethodLabel
            // 
            this.mHttpMethodLabel.AutoSize = true;
            this.mHttpMethodLabel.Location = new System.Drawing.Point( 13, 115 );
            this.mHttpMethodLabel.Name = "mHttpMethodLabel";
            this.mHttpMethodLabel.Size = new System.Drawing.Size( 78, 13 );
            this.mHttpMethodLabel.TabIndex = 2;
            this.mHttpMethodLabel.Text = "HTTP Method:";
            // 
            // mHttpMethod
            // 
            this.mHttpMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mHttpMethod.FormattingEnabled = true;
            this.mHttpMethod.Items.AddRange( new object[] {
            "",
            "GET",
            "POST",
            "PUT",
            "DELETE",
            "HEAD"} );
            this.mHttpMethod.Location = new System.Drawing.Point( 16, 131 );
            this.mHttpMethod.Name = "mHttpMethod";
            this.mHttpMethod.Size = new System.Drawing.Size( 121, 21 );
            this.mHttpMethod.TabIndex = 3;
            // 
            // mTemplateHintIcon
            // 
            this.mTemplateHintIcon.Image = ( (System.Drawing.Image)( resources.GetObject( "mTemplateHintIcon.Image" ) ) );
            this.mTemplateHintIcon.Location = new System.Drawing.Point( 15, 164 );
            this.mTemplateHintIcon.Name = "mTemplateHintIcon";
            this.mTemplateHintIcon.Size = new System.Drawing.Size( 25, 18 );
            this.mTemplateHintIcon.TabIndex = 22;
            this.mTemplateHintIcon.TabStop = false;
            // 
            // mTemplateHint
            // 
            this.mTemplateHint.Location = new System.Drawing.Point( 44, 164 );
            this.mTemplateHint.Name = "mTemplateHint";
            this.mTemplateHint.Size = new System.Drawing.Size( 398, 135 );
            this.mTemplateHint.TabIndex = 23;
            this.mTemplateHint.Text = resources.GetString( "mTemplateHint.Text" );
            // 
            // mMethodNameLabel
            // 
            this.mMethodNameLabel.AutoSize = true;
            this.mMethodNameLabel.Location = new System.Drawing.Point( 13, 67 );
            this.mMethodNameLabel.Name = "mMethodNameLabel";
            this.mMethodNameLabel.Size = new System.Drawing.Size( 77, 13 );
            this.mMethodNameLabel.TabIndex = 24;
            this.mMethodNameLabel.Text = "Method Name:";
            // 
            // mMethodName
            // 
            this.mMethodName.Location = new System.Drawing.Point( 16, 84 );
            this.mMethodName.Name = "mMethodName";
            this.mMethodName.Size = new System.Drawing.Size( 426, 20 );
            this.mMethodName.TabIndex = 2;
            // 
            // RestSourcePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.mMethodName );
            this.Controls.Add( this.mMethodNameLabel );
            this.Controls.Add( this.mTemplateHint );
            this.Controls.Add( this.mTemplateHintIcon );
            this.Controls.Add( this.mHttpMethod );
            this.Controls.Add( this.mHttpMethodLabel );
            this.Controls.Add( this.mRestUrlLabel );
            this.Controls.Add( this.mRestUrl );
            this.Name = "RestSourcePage";
            this.Size = new System.Drawing.Size( 451, 299 );
            this.Load += new System.EventHandler( this.RestMethodPage_Load );
            this.Layout += new System.Windows.Forms.LayoutEventHandler( this.RestMethodPage_Layout );
            this.Resize += new System.EventHandler( this.RestMethodPage_Resize );
            ( (System.ComponentModel.ISupportInitialize)( this.mTemplateHintIcon ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }
        #endregion

        #region Constructor
        public RestMethodPage( RestSource source, RestSourceMethod method )
            : base()
        {
            // required to initialize variables
            InitializeComponent();
            Heading = "Define REST Method";
            Summary = "Specify the URL template and HTTP method for the REST method.";

            // Bind runs before the selection handler is attached, so the initial selection set by
            // binding does not fire it; the handler reads mMethod at each event, so it follows any
            // later Bind.
            Bind( source, method );
            // Mono's data binding never pushes a combo selection, so the verb is written as it changes.
            mHttpMethod.SelectedIndexChanged += delegate { mMethod.HttpMethod = mHttpMethod.Text; };
        }
        #endregion

        #region Bind
        public void Bind( RestSource source, RestSourceMethod method )
        {
            // Only method is checked; the original name and verb are captured before binding, so
            // later edits cannot change them.
            if( method == null ) { throw new ArgumentNullException( "method" ); }
            mMethod = method;
            mSource = source;
            mOriginalName = method.MethodName;
            mOriginalHttpMethod = method.HttpMethod;

            BindField( mRestUrl, "Text", mMethod, "MethodUrl" );
            BindField( mMethodName, "Text", mMethod, "MethodName" );
            BindField( mHttpMethod, "SelectedItem", mMethod, "HttpMethod" );
        }

        /// <summary>
        /// Clearing first keeps a repeated Bind from stacking a second binding on the same
        /// property; OnPropertyChanged pushes every keystroke into the object instead of waiting
        /// for focus to leave.
        /// </summary>
        void BindField( Control control, string property, object method, string member )
        {
            control.DataBindings.Clear();
            control.DataBindings.Add( property, method, member, false, DataSourceUpdateMode.OnPropertyChanged );
        }
        #endregion

        #region IsValid
        /// <summary>
        /// Checks run in order and stop at the first failure, showing one warning unless
        /// suppressMessages is true: URL not blank, URL beginning with http: or https: (tested on
        /// the untrimmed, case-sensitive text), name not blank, verb not blank, then no duplicate.
        /// </summary>
        public override bool IsValid( bool suppressMessages )
        {
            if( mRestUrl.Text.Trim().Length == 0 )
            {
                if( !suppressMessages ) { MessageBox.Show( "URL Template must be specified.", "Missing URL Template", MessageBoxButtons.OK, MessageBoxIcon.Warning ); }
                return false;
            }
            if( !( mRestUrl.Text.StartsWith( "http:" ) || mRestUrl.Text.StartsWith( "https:" ) ) )
            {
                if( !suppressMessages ) { MessageBox.Show( "URL Template must start with either http: or https:.", "Invalid URL Template", MessageBoxButtons.OK, MessageBoxIcon.Warning ); }
                return false;
            }
            if( mMethodName.Text.Trim().Length == 0 )
            {
                if( !suppressMessages ) { MessageBox.Show( "Method Name must be specified.", "Missing Method Name", MessageBoxButtons.OK, MessageBoxIcon.Warning ); }
                return false;
            }
            if( mHttpMethod.Text.Trim().Length == 0 )
            {
                if( !suppressMessages ) { MessageBox.Show( "HTTP Method must be specified.", "Missing HTTP Method", MessageBoxButtons.OK, MessageBoxIcon.Warning ); }
                return false;
            }
            // Entries whose name and verb equal the values captured in Bind are skipped; a match
            // of any other entry on the current name and verb fails. For example, renaming "users"
            // GET to "orders" GET fails if another "orders" GET exists.
            foreach( RestSourceMethod item in mSource.RestMethods )
            {
                // Don't check self
                if( item.MethodName == mOriginalName && item.HttpMethod == mOriginalHttpMethod ) { continue; }
                if( item.MethodName == mMethod.MethodName && item.HttpMethod == mMethod.HttpMethod )
                {
                    if( !suppressMessages ) { MessageBox.Show( "A method with the same Name and HTTP Method already exists.", "Duplicate Method Found", MessageBoxButtons.OK, MessageBoxIcon.Warning ); }
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region RestMethodPage_Resize
        private void RestMethodPage_Resize( object sender, EventArgs e )
        {
            // Example: with a baseline page width of 451 and a URL box of 427, widening the page
            // to 551 gives w = 100, so the URL and name boxes both become 527 wide.
            if( mOriginalHeight != 0 )
            {
                int w = Width - mOriginalWidth;
                mRestUrl.Width = mOriginalFileWidth + w;
                mMethodName.Width = mOriginalFileWidth + w;
                mTemplateHint.Width = mOriginalHintWidth + w;
            }
        }
        #endregion

        #region RestMethodPage_Load
        private void RestMethodPage_Load( object sender, EventArgs e )
        {
            mRestUrl.Focus();
        }
        #endregion

        #region mRestUrl_TextChanged
        /// <summary>
        /// Re-raises URL edits as the page's own TextChanged event, so listeners on the page hear
        /// them.
        /// </summary>
        private void mRestUrl_TextChanged( object sender, EventArgs e )
        {
            OnTextChanged( new EventArgs() );
        }

        #region RestMethodPage_Layout
        private void RestMethodPage_Layout( object sender, LayoutEventArgs e )
        {
            // Only the first layout records the baseline; later layouts leave it untouched, so
            // Resize always measures from the designed size.
            if( mOriginalHeight == 0 )
            {
                mOriginalHeight = Height;
                mOriginalWidth = Width;
                mOriginalFileWidth = mRestUrl.Width;
                mOriginalHintWidth = mTemplateHint.Width;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Always false.
        /// </summary>
        public bool Skip
        {
            get { return false; }
        }

        private void mRestUrl_Leave( object sender, EventArgs e )
        {
            if( mMethodName.Text.Length == 0 )
            {
                string url = mRestUrl.Text;
                int pos = url.IndexOf( '?' );
                if( pos > 0 )
                {
                    url = url.Substring( 0, pos );
                }
                string[] items = url.Split( '/' );
                // Split always returns at least one element; a trailing slash makes the last
                // element empty, which leaves the name empty.
                if( items.Length > 0 && !items[items.Length - 1].StartsWith( "{" ) )
                {
                    mMethodName.Text = items[items.Length - 1];
                }

            }
        }

    }
}
