/*
 * Shows a fixed-size dialog that loads the COM port number, baud rate and least point distance
 * from Settings.Default into its controls and writes all three back only from the OK handler, so
 * Cancel, Esc or the close box leave the settings as they were. The OK button's DialogResult
 * closes the dialog after its Click handler has run, so the new values are already in
 * Settings.Default when ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObraTix.Tools.FastrakApiTestApplication.Properties;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    /// <summary>
    /// Edits the user settings: the serial port and its baud rate for the serial connection, and
    /// the least distance between two points recorded from continuous data. OK keeps the values;
    /// they are saved when the main window closes.
    /// </summary>
    public class FormOptions : Form
    {
        private NumericUpDown numericUpDownComPort = new NumericUpDown();
        private ComboBox comboBoxBaudrate = new ComboBox();
        private NumericUpDown numericUpDownMinPointDistance = new NumericUpDown();

        public FormOptions()
        {
            Text = "Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 150);

            AddLabel("COM port number:", 15);
            numericUpDownComPort.Location = new Point(170, 12);
            numericUpDownComPort.Minimum = 1;
            numericUpDownComPort.Maximum = 256;
            // Minimum and Maximum must be set before Value, because a Value outside them throws
            // ArgumentOutOfRangeException; a stored port of 0 or above 256 would throw here.
            numericUpDownComPort.Value = Settings.Default.ComPortNumber;

            AddLabel("Baud rate:", 45);
            comboBoxBaudrate.Location = new Point(170, 42);
            comboBoxBaudrate.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxBaudrate.Items.AddRange(new object[] { 9600, 19200, 28800, 38400, 57600, 115200 });
            // A stored rate missing from the list is appended so that SelectedItem can match it;
            // for example 14400 becomes the seventh entry. Without this nothing would be selected
            // and the unboxing cast in buttonOK_Click would fail.
            if (!comboBoxBaudrate.Items.Contains(Settings.Default.ComPortBaudrate))
            {
                comboBoxBaudrate.Items.Add(Settings.Default.ComPortBaudrate);
            }
            comboBoxBaudrate.SelectedItem = Settings.Default.ComPortBaudrate;

            AddLabel("Min. point distance:", 75);
            numericUpDownMinPointDistance.Location = new Point(170, 72);
            numericUpDownMinPointDistance.DecimalPlaces = 2;
            numericUpDownMinPointDistance.Increment = 0.1M;
            numericUpDownMinPointDistance.Maximum = 15;
            // The range is 0 (the default Minimum) to 15, so a stored distance that is negative or
            // above 15 throws here.
            numericUpDownMinPointDistance.Value = Convert.ToDecimal(Settings.Default.MinPointDistance);

            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(152, 115);
            buttonOK.Click += new EventHandler(buttonOK_Click);

            Button buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(233, 115);

            Controls.Add(numericUpDownComPort);
            Controls.Add(comboBoxBaudrate);
            Controls.Add(numericUpDownMinPointDistance);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            // Enter triggers OK and runs buttonOK_Click; Esc triggers Cancel, which writes
            // nothing.
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        private void AddLabel(string text, int y)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new Point(12, y);
            label.AutoSize = true;
            Controls.Add(label);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The casts truncate the decimals; the port always fits a short because its range is 1
            // to 256, and SelectedItem is always a boxed int from the list.
            Settings.Default.ComPortNumber = (short)numericUpDownComPort.Value;
            Settings.Default.ComPortBaudrate = (int)comboBoxBaudrate.SelectedItem;
            Settings.Default.MinPointDistance = (double)numericUpDownMinPointDistance.Value;
        }
    }
}
