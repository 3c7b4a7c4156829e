/*
 * Builds a modal dialog with one label and text box per caption, stacked 30 pixels apart, and OK
 * and Cancel buttons below them. Ask creates it, shows it and hands back the boxes' trimmed texts
 * in caption order, or null when it is not closed with OK.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Language;

namespace WinFrm_Gloss
{
    /// <summary>
    /// The one small dialog that every setting uses: a caption and a text box a field, OK and
    /// Cancel.
    /// </summary>
    class InputDialog : Form
    {
        readonly TextBox[] boxes;

        InputDialog(string title, string[] captions, string[] values)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // The height grows by 30 pixels a caption. With two captions it is 55 + 60 = 115,
            // which leaves room for the buttons at 20 + 60 = 80.
            ClientSize = new Size(380, 55 + captions.Length * 30);
            boxes = new TextBox[captions.Length];
            for (int i = 0; i < captions.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Location = new Point(12, 15 + i * 30), Size = new Size(170, 20) });
                // values is read at the same index as captions, so it needs at least as many
                // entries; a shorter array throws here.
                boxes[i] = new TextBox { Text = values[i], Location = new Point(190, 12 + i * 30), Width = 175 };
                Controls.Add(boxes[i]);
            }
            Button ok = new Button { Text = LanguageInit.GetNameFromKey("Sure_Button"), DialogResult = DialogResult.OK, Location = new Point(190, 20 + captions.Length * 30) };
            Button cancel = new Button { Text = LanguageInit.GetNameFromKey("Cancel_Button"), DialogResult = DialogResult.Cancel, Location = new Point(290, 20 + captions.Length * 30) };
            Controls.Add(ok);
            Controls.Add(cancel);
            // Enter then closes the dialog as OK and Escape as Cancel, through the buttons'
            // DialogResult values.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Shows the dialog; returns the trimmed texts, or null when it is cancelled.
        /// </summary>
        public static string[] Ask(string title, string[] captions, params string[] values)
        {
            using (InputDialog dialog = new InputDialog(title, captions, values))
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return null;
                // The boxes are read after ShowDialog returns but before the using block disposes
                // the dialog.
                return dialog.boxes.Select(box => box.Text.Trim()).ToArray();
            }
        }
    }
}
