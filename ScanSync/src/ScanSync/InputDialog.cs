/*
 * Shows a modal text-entry dialog built in code and hands the typed text back through a ref
 * parameter. The one static method creates a form with a label, a text box and OK and Cancel
 * buttons, places them at fixed pixel positions, and blocks on ShowDialog until the user closes
 * the dialog.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace ScanSync
{
    class InputDialog
    {
    /// <summary>
    /// The incoming value fills the text box. The trimmed text is written back to value even when
    /// the user cancels, so callers must check the returned DialogResult before using it.
    /// </summary>
    public static DialogResult InputBox(string title, string promptText, ref string value,bool pw)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            // Masking only changes what is displayed; the text returned through value is the plain
            // typed text.
            if (pw) textBox.PasswordChar = '*';
            textBox.Text = value;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // Width is set after the controls are added so the auto-sized label's right edge can
            // be used. The width is the larger of 300 and that edge plus 10: a label ending at 250
            // gives 300, one ending at 400 gives 410.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            // Enter triggers OK and Escape triggers Cancel, and each closes the dialog with its
            // button's DialogResult.
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;


            DialogResult dialogResult = form.ShowDialog();
            // Trim drops leading and trailing spaces, in password mode too.
            value = textBox.Text.Trim();
            // The form is disposed only after its text has been read.
            form.Dispose();
            return dialogResult;
        } 
    }
}
