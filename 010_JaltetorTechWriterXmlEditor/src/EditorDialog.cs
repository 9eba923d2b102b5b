using System.Windows.Forms;

namespace Jaltetor.TechWriter.XmlEditor
{
	/// <summary>
	/// Lays out the editor's small dialogs: label and field pairs in two columns, then OK and
	/// Cancel.
	/// </summary>
	static class EditorDialog
	{
		public static void Layout(Form form, Control[] controls)
		{
			TableLayoutPanel panel = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, AutoSize = true, Padding = new Padding(8) };
			panel.Controls.AddRange(controls);
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			panel.Controls.Add(ok);
			panel.Controls.Add(cancel);
			form.Controls.Add(panel);
			form.AcceptButton = ok;
			form.CancelButton = cancel;
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.StartPosition = FormStartPosition.CenterParent;
			form.MinimizeBox = form.MaximizeBox = false;
			form.AutoSize = true;
			form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		}
	}
}
