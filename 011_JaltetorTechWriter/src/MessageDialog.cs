using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// A question box with Yes, Yes to All and No buttons. Closing it any other way answers No.
    /// </summary>
    public class MessageDialog : Form
    {
        private MessageDialogResult mResult = MessageDialogResult.No;

        public MessageDialog(string message, string caption)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            Label label = new Label();
            label.Text = message;
            // Sized to the text wrapped at 420: under Mono a wrapping AutoSize label keeps the height of one unwrapped line.
            label.Size = label.GetPreferredSize(new Size(420, 0));
            label.Location = new Point(12, 12);
            Controls.Add(label);
            int top = label.Bottom + 12;
            AddButton("&Yes", MessageDialogResult.Yes, 180, top);
            AddButton("Yes to &All", MessageDialogResult.YesToAll, 264, top);
            AddButton("&No", MessageDialogResult.No, 348, top);
            ClientSize = new Size(436, top + 35);
        }

        private void AddButton(string text, MessageDialogResult result, int left, int top)
        {
            Button button = new Button();
            button.Text = text;
            button.Location = new Point(left, top);
            button.Click += delegate { mResult = result; DialogResult = DialogResult.OK; };
            Controls.Add(button);
        }

        public new MessageDialogResult ShowDialog()
        {
            base.ShowDialog();
            return mResult;
        }
    }
}
