/*
 * Shows a modal prompt for one line of text and returns the typed text together with whether the
 * dialog ended with OK. Show builds the private form, runs it with ShowDialog and reads the text
 * box before the form is disposed. An OK click first hands the text to the optional validator
 * through InputBoxValidatingArgs, and if the validator sets Cancel the dialog stays open.
 */
using System;
using System.Windows.Forms;
using System.Timers;

namespace InstallMaker
{
    public enum InputMode
    {
        Text
    }
    //
    //  Define result structure
    //  used when data is fetched from the input box
    public struct InputBoxResult
    {
        public string Text;
        public bool OK;
    }
    //
    //  Event type: used to generate a validating event and get the data from
    //  InputBox before the window is closed
    public delegate void InputBoxValidatingHandler(Object sender, InputBoxValidatingArgs e);
    //
    //  Modal dialog that asks the user for one line of text
    public class InputBox : Form
    {
        private TextBox txtInput = new TextBox();
        /// <summary>
        /// Optional callback run when OK is clicked; when it is null, OK closes the dialog at once.
        /// </summary>
        private InputBoxValidatingHandler validator;

        private InputBox(string prompt, string title, string defaultResponse, InputBoxValidatingHandler validator)
        {
            this.validator = validator;

            Label lblPrompt = new Label();
            lblPrompt.Text = prompt;
            lblPrompt.SetBounds(9, 9, 372, 33);

            txtInput.Text = defaultResponse;
            txtInput.SetBounds(12, 45, 369, 20);

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.SetBounds(225, 75, 75, 23);
            // OK gets no DialogResult of its own, so every click goes through btnOK_Click, where
            // validation can keep the dialog open.
            btnOK.Click += new EventHandler(btnOK_Click);

            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(306, 75, 75, 23);

            Text = title;
            ClientSize = new System.Drawing.Size(393, 107);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            Controls.AddRange(new Control[] { lblPrompt, txtInput, btnOK, btnCancel });
            // Enter triggers OK and so the validator; Escape triggers Cancel, which closes the
            // dialog through its DialogResult.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (validator != null)
            {
                InputBoxValidatingArgs args = new InputBoxValidatingArgs(txtInput.Text);
                validator(this, args);

                if (args.Cancel)
                    return;
            }

            // Assigning DialogResult on a form shown with ShowDialog closes it, and the value
            // becomes what ShowDialog returns.
            DialogResult = DialogResult.OK;
        }

        public static InputBoxResult Show(string prompt, string title, string defaultResponse, InputBoxValidatingHandler validator)
        {
            using (InputBox box = new InputBox(prompt, title, defaultResponse, validator))
            {
                InputBoxResult result = new InputBoxResult();
                result.OK = box.ShowDialog() == DialogResult.OK;
                // The text is read after the dialog has closed but before the using block disposes
                // the form, and it is returned even when the user cancelled.
                result.Text = box.txtInput.Text;
                return result;
            }
        }
    }
}
