/*
 * Drives PublisherModel end to end against running servers. SignedInModel makes a model with a
 * fresh SecondaryCertId, opens the login page through the Browser setting, and polls until a token
 * can be fetched. The tests then sign in Library or WebApi mode and save the result to a temporary
 * file. They check its signatures and its schema, and that the embedded CSV comes back unchanged.
 * The last test checks that saving settings keeps the values it did not touch.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ExamplePublisherClient.Properties;
using Xunit;

namespace ExamplePublisherClient.Tests
{
    /// <summary>
    /// PublisherModel as PublisherView joins it, against the stand-in and the service that
    /// tests/run.sh starts. Signing in goes through the Browser setting (curl).
    /// </summary>
    public class PublisherModelTests
    {
        /// <summary>
        /// A new GUID per model gives every test its own id, so tokens the server holds for one
        /// test never answer another.
        /// </summary>
        private static PublisherModel SignedInModel(PublisherModel.TypePublisher type, PublisherModel.TypeSingMode mode)
        {
            var model = new PublisherModel
            {
                SecondaryCertId = Guid.NewGuid().ToString("N"),
                Type = type,
                SingMode = mode,
            };
            model.Initialize();
            model.LaunchAuthBrowser("auth/login");
            // IsValidToken can throw "Token Not Found." until the login request has been served,
            // and WaitFor retries through that.
            Assert.True(WaitFor(() => model.IsValidToken()), "no token after the login page");
            return model;
        }

        /// <summary>
        /// The browser runs on its own, so the token comes a moment later.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            // At most 50 tries, 200 ms apart, about ten seconds in all, before giving up with
            // false.
            for (var i = 0; i < 50; i++)
            {
                // Only the not-found exception is retried; any other exception leaves WaitFor and
                // fails the test at once.
                try
                {
                    if (condition()) return true;
                }
                catch (Exception ex) when (ex.Message == "Token Not Found.")
                {
                }
                Thread.Sleep(200);
            }
            return false;
        }

        private static string Save(byte[] xml)
        {
            // A GUID name in the temp folder keeps tests from overwriting each other's files; none
            // of these files are deleted.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllBytes(path, xml);
            return path;
        }

        /// <summary>
        /// Lets a document's WriteTo method group be passed directly, writing the document to
        /// memory and then to a new file.
        /// </summary>
        private static string Save(Action<Stream> writeTo)
        {
            using (var stream = new MemoryStream())
            {
                writeTo(stream);
                return Save(stream.ToArray());
            }
        }

        private static string Data(string name) => File.ReadAllText(Path.Combine("data", name));

        [Fact]
        public void LoginTokenCheckAndLogout()
        {
            var model = SignedInModel(PublisherModel.TypePublisher.Prescribe, PublisherModel.TypeSingMode.Library);

            Assert.False(model.CurrentToken.Expired);
            // The server issues tokens for an hour, and the fifty-minute bound leaves room for a
            // slow run.
            Assert.True(model.CurrentToken.ExpiresAt > DateTimeOffset.Now.AddMinutes(50));

            model.LaunchAuthBrowser("auth/logout");
            Assert.True(WaitFor(() =>
            {
                // While the token still exists, FillToken succeeds and the lambda returns false,
                // so polling continues until the logout has been served.
                try { model.FillToken(); return false; }
                catch (Exception ex) when (ex.Message == "Token Not Found.") { return true; }
            }));

            // With no key set the login page still opens.
            var noKey = new PublisherModel();
            // The model has no SecondaryCertId, and the check is only that launching the login
            // page does not throw.
            noKey.Initialize();
            noKey.LaunchAuthBrowser("auth/login");
        }

        [Fact]
        public void PrescriptionLibrary_SavedFilePassesSignatureAndSchemaChecks()
        {
            var model = SignedInModel(PublisherModel.TypePublisher.Prescribe, PublisherModel.TypeSingMode.Library);
            model.PrescriptionCsv = Data("prescription.csv");

            var xml = model.PrescriptionSignLibrary();

            Assert.True(xml.SignStatus.IsSuccess);
            var path = Save(xml.WriteTo);
            var result = model.VerifySingedXml(path).Single();
            Assert.Equal("PrescriptionSignature", result.Id);
            Assert.True(result.Verify);
            Assert.Empty(model.VerifyXmlSchema(path));
            // The CSV read back out of the saved file must match the input text exactly.
            Assert.Equal(Data("prescription.csv"), new RemoteSignature.PrescriptionXml(File.ReadAllText(path)).PrescriptionData);
        }

        [Fact]
        public void DispensingLibrary_WithTheSignedPrescriptionFile()
        {
            var model = SignedInModel(PublisherModel.TypePublisher.Dispensing, PublisherModel.TypeSingMode.Library);
            model.PrescriptionCsv = Data("prescription.csv");
            // The prescription is signed and saved first so that PrescriptionPath names a signed
            // file for the dispensing document to carry.
            model.PrescriptionPath = Save(model.PrescriptionSignLibrary().WriteTo);
            model.DispensingCsv = Data("dispensing.csv");

            var xml = model.DispensingSignLibrary();

            Assert.True(xml.SignStatus.IsSuccess);
            var path = Save(xml.WriteTo);
            // Two results, the dispensing signature and the carried prescription signature, must
            // both verify.
            Assert.Equal(new[] { true, true }, model.VerifySingedXml(path).Select(r => r.Verify).ToArray());
            Assert.Empty(model.VerifyXmlSchema(path));
            Assert.Equal(Data("dispensing.csv"), new RemoteSignature.DispensingXml(File.ReadAllText(path)).DispensingData);
        }

        [Fact]
        public void DocumentLibrary_SignsTheChosenJson()
        {
            var model = SignedInModel(PublisherModel.TypePublisher.Document, PublisherModel.TypeSingMode.Library);
            // A full path is used because the model reads the JSON from the file it names.
            model.DocumentPath = Path.GetFullPath(Path.Combine("data", "document.json"));

            var xml = model.DocumentSignLibrary();

            Assert.True(xml.SignStatus.IsSuccess);
            Assert.True(model.VerifySingedXml(Save(xml.WriteTo)).Single().Verify);
        }

        [Fact]
        public void WebApi_SignsPrescriptionDispensingAndDocument()
        {
            // One model signed in as a prescriber signs all three kinds in WebApi mode; these
            // calls return the signed bytes, which are saved through the byte overload.
            var model = SignedInModel(PublisherModel.TypePublisher.Prescribe, PublisherModel.TypeSingMode.WebApi);
            model.PrescriptionCsv = Data("prescription.csv");
            model.DispensingCsv = Data("dispensing.csv");
            model.DocumentPath = Path.GetFullPath(Path.Combine("data", "document.json"));

            var prescription = Save(model.PrescriptionSignWebApi());
            // Set between the two calls so the dispensing request carries the prescription just
            // signed.
            model.PrescriptionPath = prescription;
            var dispensing = Save(model.DispensingSignWebApi());
            var document = Save(model.DocumentSignWebApi());

            Assert.True(model.VerifySingedXml(prescription).Single().Verify);
            Assert.Equal(new[] { true, true }, model.VerifySingedXml(dispensing).Select(r => r.Verify).ToArray());
            Assert.Empty(model.VerifyXmlSchema(dispensing));
            Assert.True(model.VerifySingedXml(document).Single().Verify);
        }

        [Fact]
        public void WebApi_UnspecifiedPrescriptionLeavesTheChosenFileOut()
        {
            var model = SignedInModel(PublisherModel.TypePublisher.Dispensing, PublisherModel.TypeSingMode.WebApi);
            model.PrescriptionCsv = Data("prescription.csv");
            model.PrescriptionPath = Save(model.PrescriptionSignWebApi());
            model.DispensingCsv = Data("dispensing.csv");
            // With this flag the chosen prescription file is ignored, giving one signature and no
            // ReferencePrescription element in the output.
            model.UnspecifiedPrescrition = true;

            var path = Save(model.DispensingSignWebApi());

            Assert.Equal("DispensingSignature", model.VerifySingedXml(path).Single().Id);
            Assert.DoesNotContain("ReferencePrescription", File.ReadAllText(path));
        }

        [Fact]
        public void WebApi_AFailedSigningThrowsMessageAndCode()
        {
            var model = SignedInModel(PublisherModel.TypePublisher.Prescribe, PublisherModel.TypeSingMode.WebApi);
            model.PrescriptionCsv = Data("prescription.csv");
            var text = model.CurrentToken.Original;
            // Keeps the header and payload but replaces the signature part, so the Token still
            // parses and keeps its expiry while the server refuses it.
            model.CurrentToken = new RemoteSignature.Token(text.Substring(0, text.LastIndexOf('.') + 1) + "c2lnbmF0dXJl");

            // A refusal in WebApi mode surfaces as a plain Exception whose message is the server's
            // message followed by its code in parentheses.
            Assert.Equal("トークンが不正です。(1)", Assert.Throws<Exception>(() => model.PrescriptionSignWebApi()).Message);
        }

        [Fact]
        public void AnEmptyCsvIsRefusedBeforeSigning()
        {
            var model = SignedInModel(PublisherModel.TypePublisher.Prescribe, PublisherModel.TypeSingMode.Library);
            // An empty CSV must be refused with ArgumentNullException before anything is signed.
            model.PrescriptionCsv = "";

            Assert.Contains("prescriptionCsvのデータがありません", Assert.Throws<ArgumentNullException>(() => model.PrescriptionSignLibrary()).Message);
        }

        [Fact]
        public void SchemaCheck_ReportsADocumentThatBreaksTheSchema()
        {
            var model = new PublisherModel();
            // The schema check needs no Initialize. This body must give exactly two errors, each
            // of Error severity, so the check reports every error rather than stopping at the
            // first.
            var path = Save(Encoding.UTF8.GetBytes(
                "<Document><DispensingManagement><Version Value=\"EPD1.0\" /></DispensingManagement>" +
                "<Dispensing id=\"Dispensing\"><DispensingDocument>not base64!</DispensingDocument><Extra /></Dispensing></Document>"));

            var errors = model.VerifyXmlSchema(path);

            Assert.Equal(2, errors.Length);
            Assert.All(errors, e => Assert.Equal(System.Xml.Schema.XmlSeverityType.Error, e.Severity));
        }

        [Fact]
        public void SavedSettingsAreKeptAndTheOthersStay()
        {
            var settings = Settings.Default;
            // The current values are kept first so the finally block can put back what was there.
            var (doctorId, dispensingCsv) = (settings.DoctorId, settings.DispensingCsv);
            try
            {
                // As the menu saves the keys on close.
                settings.DoctorId = "D-saved";
                settings.Save();
                settings.Reload();
                Assert.Equal("D-saved", settings.DoctorId);
                // A user setting that this run never set still reads its default after Save and
                // Reload, which shows that Save did not blank it.
                Assert.Equal("http://127.0.0.1:5000/", settings.SignApiUri);

                // As the publisher screen saves on close.
                var model = new PublisherModel();
                model.Initialize();
                model.DispensingCsv = "11,saved";
                // The model's Save must persist DispensingCsv so that a freshly initialized model
                // reads it back.
                model.Save();
                settings.Reload();
                var reloaded = new PublisherModel();
                reloaded.Initialize();
                Assert.Equal("11,saved", reloaded.DispensingCsv);
            }
            finally
            {
                settings.DoctorId = doctorId;
                settings.DispensingCsv = dispensingCsv;
                settings.Save();
            }
        }
    }
}
