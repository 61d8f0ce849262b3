/*
 * Shows five buttons numbered 1 to 5. Clicking one stores its number in ShapeVisualValue.Value and
 * closes the dialog with OK; closing it any other way leaves the value as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObraTix.Tools.FastrakApiTestApplication
{
    /// <summary>
    /// Asks for the visual rating of a tree's shape, 1 to 5, and leaves it in
    /// ShapeVisualValue.Value.
    /// </summary>
    public class ShapeValuation : Form
    {
        public ShapeValuation()
        {
            Text = "Shape valuation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 90);

            Label label = new Label();
            label.Text = "Visual rating of the tree's shape:";
            label.Location = new Point(12, 15);
            label.AutoSize = true;
            Controls.Add(label);

            for (int rating = 1; rating <= 5; rating++)
            {
                Button button = new Button();
                button.Text = rating.ToString();
                // The boxed rating in Tag lets a single handler serve all five buttons.
                button.Tag = rating;
                // Buttons are placed 56 pixels apart; rating 5 starts at 236 and ends at 286,
                // inside the 300-pixel width.
                button.Location = new Point(12 + (rating - 1) * 56, 50);
                button.Size = new Size(50, 25);
                button.DialogResult = DialogResult.OK;
                button.Click += new EventHandler(buttonRating_Click);
                Controls.Add(button);
            }
        }

        private void buttonRating_Click(object sender, EventArgs e)
        {
            ShapeVisualValue.Value = (int)((Button)sender).Tag;
        }
    }
}
