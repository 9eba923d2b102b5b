/*
 * Holds each image property in a form control and exposes it through a matching property, so the
 * caller sets values before showing the dialog and reads them back after OK. Setting an original
 * size also overwrites the matching scaled size and refreshes the reference label. Set
 * OriginalHeight and OriginalWidth before ScaledHeight and ScaledWidth, or the scaled values are
 * lost.
 */
using System.Windows.Forms;

namespace Jaltetor.TechWriter.XmlEditor
{
	/// <summary>
	/// Edits an image's shown size (with its units), alignment and description; the original
	/// size is shown for reference.
	/// </summary>
	public class ImagePropertiesDialog : Form
	{
		/// <summary>
		/// One unit list feeds both unit boxes, and the "px" default chosen in the constructor must
		/// be one of these entries.
		/// </summary>
		private static readonly string[] mUnits = { "px", "in", "cm", "pt" };
		private Label mOriginal = new Label { AutoSize = true };
		/// <summary>
		/// Minimum stays at the default 0, so giving the original or scaled setters a negative
		/// size, or one above 100000, throws.
		/// </summary>
		private NumericUpDown mHeight = new NumericUpDown { Maximum = 100000, DecimalPlaces = 2 };
		private NumericUpDown mWidth = new NumericUpDown { Maximum = 100000, DecimalPlaces = 2 };
		private ComboBox mHeightUnits = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		private ComboBox mWidthUnits = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		private ComboBox mAlign = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		private TextBox mDescription = new TextBox();
		private int mOriginalHeight;
		private int mOriginalWidth;

		public ImagePropertiesDialog()
		{
			Text = "Image Properties";
			mHeightUnits.Items.AddRange(mUnits);
			mWidthUnits.Items.AddRange(mUnits);
			mAlign.Items.AddRange(new object[] { "left", "center", "right" });
			HeightUnits = WidthUnits = "px";
			Align = "left";
			EditorDialog.Layout(this, new Control[] {
				new Label { Text = "Original size:" }, mOriginal,
				new Label { Text = "Height:" }, mHeight, new Label { Text = "Height units:" }, mHeightUnits,
				new Label { Text = "Width:" }, mWidth, new Label { Text = "Width units:" }, mWidthUnits,
				new Label { Text = "Alignment:" }, mAlign, new Label { Text = "Description:" }, mDescription });
		}

		public int OriginalHeight
		{
			get { return mOriginalHeight; }
			// Also resets the scaled height to the original, so any scaled height set earlier is
			// replaced.
			set { mOriginalHeight = value; mHeight.Value = value; ShowOriginal(); }
		}

		public int OriginalWidth
		{
			get { return mOriginalWidth; }
			set { mOriginalWidth = value; mWidth.Value = value; ShowOriginal(); }
		}

		private void ShowOriginal()
		{
			// Width comes first: a width of 640 and a height of 480 show as "640 x 480 px".
			mOriginal.Text = string.Format("{0} x {1} px", mOriginalWidth, mOriginalHeight);
		}

		public double ScaledHeight
		{
			get { return (double)mHeight.Value; }
			set { mHeight.Value = (decimal)value; }
		}

		public double ScaledWidth
		{
			get { return (double)mWidth.Value; }
			set { mWidth.Value = (decimal)value; }
		}

		public string HeightUnits
		{
			get { return (string)mHeightUnits.SelectedItem; }
			set { mHeightUnits.SelectedItem = value; }
		}

		public string WidthUnits
		{
			get { return (string)mWidthUnits.SelectedItem; }
			set { mWidthUnits.SelectedItem = value; }
		}

		/// <summary>left, center or right; anything else shows as left.</summary>
		public string Align
		{
			get { return (string)mAlign.SelectedItem; }
			// A null or unknown value, such as "justify", is not among the items and falls back to
			// "left", so this setter always leaves an alignment selected.
			set { mAlign.SelectedItem = mAlign.Items.Contains(value ?? "") ? value : "left"; }
		}

		public string Description
		{
			get { return mDescription.Text; }
			set { mDescription.Text = value; }
		}
	}
}
