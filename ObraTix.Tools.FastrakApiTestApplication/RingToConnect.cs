/*
 * Lists the layer numbers of LayerNumber.LayersList in a drop-down and, on OK, writes the chosen
 * one to LayerNumber.Value, which the caller reads after ShowDialog returns. Closing the dialog
 * with its close box skips the OK handler and leaves LayerNumber.Value unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    /// <summary>
    /// Chooses the ring (layer) of the point table that the disks are placed on:
    /// LayerNumber.Value among LayerNumber.LayersList.
    /// </summary>
    public class RingToConnect : Form
    {
        private ComboBox comboBoxRing = new ComboBox();

        public RingToConnect()
        {
            Text = "Ring to connect";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 90);

            Label label = new Label();
            label.Text = "Ring:";
            label.Location = new Point(12, 15);
            label.AutoSize = true;

            comboBoxRing.Location = new Point(80, 12);
            comboBoxRing.Size = new Size(200, 21);
            comboBoxRing.DropDownStyle = ComboBoxStyle.DropDownList;
            // Each entry is added as a boxed int, so the SelectedItem assignment below matches by
            // value.
            foreach (int layer in LayerNumber.LayersList)
            {
                comboBoxRing.Items.Add(layer);
            }
            // If LayerNumber.Value is not in the list, the selection stays at -1 and the first
            // layer is chosen instead; for example, layers 1, 2 and 3 with Value 0 show 1.
            comboBoxRing.SelectedItem = LayerNumber.Value;
            if (comboBoxRing.SelectedIndex < 0 && comboBoxRing.Items.Count > 0)
            {
                comboBoxRing.SelectedIndex = 0;
            }

            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(205, 55);
            buttonOK.Click += new EventHandler(buttonOK_Click);

            Controls.Add(label);
            Controls.Add(comboBoxRing);
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With an empty list nothing is ever selected, so OK leaves LayerNumber.Value
            // unchanged.
            if (comboBoxRing.SelectedItem != null)
            {
                LayerNumber.Value = (int)comboBoxRing.SelectedItem;
            }
        }
    }
}
