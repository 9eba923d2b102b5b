using System.Windows.Forms;
using System.Drawing;

namespace Jaltetor.TechWriter.Common
{
  /// <summary>
  /// Group box with heading aimed for use in the menu options.
  /// </summary>
  public class OptionGroupControl : UserControl
  {
    /// <summary>
    /// Docked to the top with default text "Options"; Heading reads and writes this label, which
    /// InitializeComponent creates.
    /// </summary>
    private System.Windows.Forms.Label mHeading;
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    public OptionGroupControl()
		{
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
		}

    public string Heading
    {
      get { return mHeading.Text; }
      set { mHeading.Text = value; }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
      // Components are released only on explicit disposal, not from a finalizer.
      if (disposing)
      {
        if( components != null )
          components.Dispose();
      }
      base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.mHeading = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // mHeading
      // 
      this.mHeading.Dock = System.Windows.Forms.DockStyle.Top;
      this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.mHeading.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.mHeading.Location = new System.Drawing.Point(0, 0);
      this.mHeading.Name = "mHeading";
      this.mHeading.Padding = new System.Windows.Forms.Padding(3);
      this.mHeading.Size = new System.Drawing.Size(418, 24);
      this.mHeading.TabIndex = 35;
      this.mHeading.Text = "Options";
      this.mHeading.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
      // 
      // OptionGroupControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mHeading);
      this.Name = "OptionGroupControl";
      this.Size = new System.Drawing.Size(418, 24);
      this.ResumeLayout(false);
    }
		#endregion
  }
}
