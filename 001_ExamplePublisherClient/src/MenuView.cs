/*
 * Menu window that opens publisher windows. The constructor fills the doctor and pharmacist key
 * boxes from user settings. Each launch button builds a PublisherSettings from one key box, a
 * publisher type and the sign mode chosen by the radio buttons, then opens a PublisherView for it.
 * On closing, the key boxes are written back to the settings only if they changed.
 */
using System;
using System.Windows.Forms;
using ExamplePublisherClient.Properties;

namespace ExamplePublisherClient
{
    public partial class MenuView : Form
    {
        public MenuView()
        {
            InitializeComponent();

            var setting = Settings.Default;
            this.DoctorIdText.Text = setting.DoctorId;
            this.PharmacistIdText.Text = setting.PharmacistId;
        }

        private void PrescriptionLunch_Click(object sender, EventArgs e)
        {
            // The prescription publisher takes its secondary key from the doctor box.
            var setting = new PublisherSettings
            {
                SecondaryCertKey = this.DoctorIdText.Text,
                Type = PublisherModel.TypePublisher.Prescribe,
                SignMode = this.GetSingMode()
            };
            // Show is modeless, so the menu stays usable and several publisher windows can be open
            // at once.
            new PublisherView(setting).Show();
        }

        private void DispenseLunch_Click(object sender, EventArgs e)
        {
            var setting = new PublisherSettings
            {
                SecondaryCertKey = this.PharmacistIdText.Text,
                Type = PublisherModel.TypePublisher.Dispensing,
                SignMode = this.GetSingMode()
            };
            new PublisherView(setting).Show();
        }

        private void DocumentLunch_Click(object sender, EventArgs e)
        {
            // The document publisher also uses the doctor key, not the pharmacist key.
            var setting = new PublisherSettings
            {
                SecondaryCertKey = this.DoctorIdText.Text,
                Type = PublisherModel.TypePublisher.Document,
                SignMode = this.GetSingMode()
            };
            new PublisherView(setting).Show();
        }

        private PublisherModel.TypeSingMode GetSingMode()
        {
            // The designer starts with Library checked, and both radio buttons sit in one group
            // box.
            if (this.LibraryButton.Checked == true)
            {
                return PublisherModel.TypeSingMode.Library;
            }
            else if (this.ApiServerButton.Checked == true)
            {
                return PublisherModel.TypeSingMode.WebApi;
            }
            else
            {
                // 排他制御してるので来ないはず
                throw new InvalidOperationException();
            }
        }


        private void NotifyCloseButton_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so leaving through this button also saves the keys.
            this.Close();
        }

        /// <summary>
        /// 画面終了時に保存する
        /// </summary>
        private void MenuView_FormClosing(object sender, FormClosingEventArgs e)
        {
            var setting = Settings.Default;
            // When neither key changed, Save is skipped and the settings file is not rewritten.
            if (setting.DoctorId == this.DoctorIdText.Text && setting.PharmacistId == this.PharmacistIdText.Text)
            {
                return;
            }
            setting.DoctorId = this.DoctorIdText.Text;
            setting.PharmacistId = this.PharmacistIdText.Text;
            setting.Save();
        }
    }
}
