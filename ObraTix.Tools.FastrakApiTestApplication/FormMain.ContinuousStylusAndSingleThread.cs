using System;
using System.Windows.Forms;
using ObraTix.Polhemus.Fastrak;

namespace ObraTix.Tools.FastrakApiTestApplication {
    public partial class FormMain : Form {

        private void buttonContinuousStylus_Click(object sender, EventArgs e) {
            // Continuous output that starts when the stylus button is pressed.
            ExecuteAction(() => FtDevice.StartContinuous(true));
        }

        private void compareModelSingleThreadToolStripMenuItem_Click(object sender, EventArgs e) {
            // The single-thread comparison of the model with the "Stem" points runs on
            // backgroundWorker1; its completion handler shows the mean distances.
            backgroundWorker1.RunWorkerAsync();
        }
    }
}
