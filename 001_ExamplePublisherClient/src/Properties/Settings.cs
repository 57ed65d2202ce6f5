/*
 * Typed access to the program's settings through ApplicationSettingsBase, where each property
 * reads or writes the base indexer under its own name. The seven user-scoped values (the two ids,
 * three server URIs and two CSV texts) have setters and are written by Save. The seven
 * application-scoped values are read-only and come from the config file or their defaults. Every
 * caller shares the one Default instance, so a value set on one screen is the one a later Save
 * writes.
 */
using System.Configuration;

namespace ExamplePublisherClient.Properties
{
    /// <summary>
    /// App.config の設定。画面で変える値はユーザー設定で、Save で保存されます
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so its indexer can be used from more than one thread,
        /// and the static initializer makes it once per process.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Mono saves a user setting that was not set in this run as empty, so each is set again first.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
            {
                // Only user-scoped properties are rewritten, because application-scoped ones have
                // no setter and keep their config value.
                if (property.Attributes[typeof(UserScopedSettingAttribute)] != null)
                {
                    // Reading first returns the stored value or the default, so a value never
                    // touched in this run is written back unchanged instead of blanked. The
                    // settings test checks this by saving DoctorId and then finding SignApiUri
                    // still at its default.
                    this[property.Name] = this[property.Name];
                }
            }
            base.Save();
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DoctorId
        {
            get { return (string)this[nameof(DoctorId)]; }
            set { this[nameof(DoctorId)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PharmacistId
        {
            get { return (string)this[nameof(PharmacistId)]; }
            set { this[nameof(PharmacistId)] = value; }
        }

        /// <summary>
        /// ClientAdapterUri and SignServerUri share one default address, so a single server answers
        /// both until either is changed.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:5100/")]
        public string ClientAdapterUri
        {
            get { return (string)this[nameof(ClientAdapterUri)]; }
            set { this[nameof(ClientAdapterUri)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:5100/")]
        public string SignServerUri
        {
            get { return (string)this[nameof(SignServerUri)]; }
            set { this[nameof(SignServerUri)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:5000/")]
        public string SignApiUri
        {
            get { return (string)this[nameof(SignApiUri)]; }
            set { this[nameof(SignApiUri)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PrescriptionCsv
        {
            get { return (string)this[nameof(PrescriptionCsv)]; }
            set { this[nameof(PrescriptionCsv)] = value; }
        }

        /// <summary>
        /// Holds the CSV text itself, not a path; the settings test saves it through a model and
        /// reads it back into a new one.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DispensingCsv
        {
            get { return (string)this[nameof(DispensingCsv)]; }
            set { this[nameof(DispensingCsv)] = value; }
        }

        /// <summary>
        /// ログイン画面と保存したXMLを開くプログラム
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("curl")]
        public string Browser => (string)this[nameof(Browser)];

        /// <summary>
        /// {uri} と {secondarycert-id} が置き換えられます
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("-s -o /dev/null {uri}")]
        public string BrowserArgument => (string)this[nameof(BrowserArgument)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("client.p12")]
        public string ClientCertificatePath => (string)this[nameof(ClientCertificatePath)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("password")]
        public string ClientCertificatePassword => (string)this[nameof(ClientCertificatePassword)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyServer => (string)this[nameof(ProxyServer)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyUser => (string)this[nameof(ProxyUser)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyPassword => (string)this[nameof(ProxyPassword)];
    }
}
