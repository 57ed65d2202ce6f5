/*
 * Holds a prescription under /Document/Prescription, which contains PrescriptionManagement, the
 * Base64 PrescriptionDocument and, once signed, a PrescriptionSign. SignaturePrescriptionFacade
 * sets the data, takes the SHA-256 digest of the #PrescriptionDocument element alone, then
 * attaches the returned signed XML as PrescriptionSign under Prescription. The digest covers only
 * PrescriptionDocument, so the management block and the sign can be added or replaced without
 * changing it. The ToXml output of this class is what the dispensing facade copies into a
 * dispensing record's ReferencePrescription.
 */
using NLog;
using RemoteSignature.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using RemoteSignatureXml;

namespace RemoteSignature
{
    public class PrescriptionXml
    {
        private const string PrescriptionDocumentId = "PrescriptionDocument";

        public SignStatus SignStatus { get; internal set; }
        private XmlDocument _doc;
        private readonly XNamespace _xsi = "http://www.w3.org/2001/XMLSchema-instance";

        internal PrescriptionXml()
        {
            _doc = CreateXDocument();
        }

        public PrescriptionXml(string xml)
        {
            _doc = new XmlDocument();
            _doc.PreserveWhitespace = true;
            // Whitespace is kept as loaded, so the text of PrescriptionDocument matches the input.
            _doc.LoadXml(xml);
        }

        private XmlDocument CreateXDocument()
        {
            // Built with LINQ to XML and then reloaded. The empty string keeps
            // PrescriptionDocument written with a start and an end tag rather than self-closing.
            XDocument xDocument = new XDocument(
                new XElement("Document",
                    new XAttribute("id", "Document"),
                    new XAttribute(XNamespace.Xmlns + "xsi", _xsi),
                    new XAttribute(_xsi + "noNamespaceSchemaLocation", "EP.xsd"),
                    new XElement("Prescription",
                        new XElement("PrescriptionManagement",
                           new XAttribute("id", "PrescriptionManagement"),
                           new XElement("Version",
                               new XAttribute("Value", "EPS1.0")
                               )
                           ),
                        new XElement(PrescriptionDocumentId,
                            new XAttribute("id", PrescriptionDocumentId),
                            ""
                        )
                    )
                )
            );

            var prescription = new XmlDocument();
            prescription.PreserveWhitespace = true;
            // DisableFormatting keeps indentation text nodes out of the loaded tree.
            prescription.LoadXml(xDocument.ToString(SaveOptions.DisableFormatting));

            return prescription;
        }

        internal void SetPrescriptionData(string prescritionData)
        {
            // The path must exist; otherwise XmlSchemaException is thrown rather than the data
            // being dropped.
            XmlNode prescriptionDocument = _doc.SelectSingleNode("/Document/Prescription/PrescriptionDocument");

            if (prescriptionDocument == null)
            {
                throw new XmlSchemaException("ベースとなるXMLが不正です。");
            }

            // InnerText replaces earlier content, so a second call overwrites it.
            prescriptionDocument.InnerText = prescritionData;
        }

        public string PrescriptionData
        {
            get
            {
                // Null when PrescriptionDocument is missing; otherwise the Base64 text is decoded
                // back to a string.
                var strData = _doc.SelectSingleNode("/Document/Prescription/PrescriptionDocument")?.InnerText;

                if (strData == null)
                {
                    return null;
                }

                return Base64StringConvert.Base64ToUtf(strData);
            }
        }

        internal string GetPrescriptionDocumentDigestValue()
        {
            // Targets the element with id PrescriptionDocument. The URI names SHA-256, and the
            // result is Base64.
            var reference = new RSReference(_doc, $"#{PrescriptionDocumentId}");
            return reference.GetDigestValueAsBase64("http://www.w3.org/2001/04/xmlenc#sha256");
        }

        internal void SetPrescriptionSign(string signedXml)
        {
            var prescrption = _doc.SelectSingleNode("/Document/Prescription");

            // An earlier PrescriptionSign is removed, so only one remains after re-signing.
            XmlNode sign = prescrption.SelectSingleNode("PrescriptionSign");

            if (sign != null)
            {
                sign.ParentNode.RemoveChild(sign);
            }

            var signDocument = new XmlDocument();
            signDocument.PreserveWhitespace = true;
            signDocument.LoadXml(signedXml);

            // Appended as the last child of Prescription, after PrescriptionDocument, so it lies
            // outside the digested element.
            sign = _doc.CreateElement("PrescriptionSign");
            prescrption.AppendChild(sign);

            sign.AppendChild(_doc.ImportNode(signDocument.DocumentElement, true));
        }

        private static void RemoveSignElement(XElement prescrtion)
        {
            var signElement = prescrtion.Element("PrescriptionSign");

            if (signElement == null)
            {
                return;
            }

            signElement.Remove();
        }

        public string ToXml()
        {
            return _doc.ToXml();
        }

        public void WriteTo(string path, bool force = false)
        {
            _doc.WriteTo(path, force);
        }

        public void WriteTo(Stream stream)
        {
            _doc.WriteToWithNoBom(stream);
        }
    }
}
