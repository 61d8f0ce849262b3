/*
 * Shows PollingData.Diameter in a number field and, on OK, writes the edited value back to it;
 * closing the dialog any other way leaves the diameter unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    /// <summary>
    /// Asks for the diameter of the next axis recorded by stylus polling (PollingData.Diameter).
    /// </summary>
    public class StylusForm : Form
    {
        private NumericUpDown numericUpDownDiameter = new NumericUpDown();

        public StylusForm()
        {
            Text = "Stylus";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 90);

            Label label = new Label();
            label.Text = "Diameter of the next axis:";
            label.Location = new Point(12, 15);
            label.AutoSize = true;

            // The same range as the main window's diameter field, which shows this value.
            numericUpDownDiameter.Location = new Point(180, 12);
            numericUpDownDiameter.Size = new Size(100, 20);
            // One decimal place with steps of 0.5; Minimum keeps its default of 0.
            numericUpDownDiameter.DecimalPlaces = 1;
            numericUpDownDiameter.Increment = 0.5M;
            numericUpDownDiameter.Maximum = 1000;
            // A diameter below 0 or above 1000 throws ArgumentOutOfRangeException here, and NaN
            // throws OverflowException in Convert.ToDecimal.
            numericUpDownDiameter.Value = Convert.ToDecimal(PollingData.Diameter);

            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(205, 55);
            buttonOK.Click += new EventHandler(buttonOK_Click);

            Controls.Add(label);
            Controls.Add(numericUpDownDiameter);
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The decimal converts back to double.
            PollingData.Diameter = (double)numericUpDownDiameter.Value;
        }
    }
}
