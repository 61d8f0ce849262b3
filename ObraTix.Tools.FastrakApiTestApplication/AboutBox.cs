/*
 * Builds the About dialog entirely in code, with no designer file. It shows a label with the
 * product name, the running assembly's version and a one-line description, plus a single OK
 * button.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Text = "About " + Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 130);

            Label labelInfo = new Label();
            labelInfo.Location = new Point(12, 12);
            labelInfo.Size = new Size(356, 70);
            // The version is read from the executing assembly when the dialog is built, so it
            // always matches the running build.
            labelInfo.Text = Application.ProductName + Environment.NewLine
                + "Version " + Assembly.GetExecutingAssembly().GetName().Version + Environment.NewLine
                + "Records points and stem axes with a 3D digitizer.";

            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.DialogResult = DialogResult.OK;
            // With the default 75 by 23 button size, the button ends at x 368 and y 118. That
            // leaves the same 12-pixel margin as the label inside the 380 by 130 client area.
            buttonOK.Location = new Point(293, 95);

            Controls.Add(labelInfo);
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
            // Enter and Escape both press OK. This gives the form DialogResult.OK, which closes it
            // when it was opened with ShowDialog.
            CancelButton = buttonOK;
        }
    }
}
