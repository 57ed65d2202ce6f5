/*
 * Finds the digest value that a signature reference to one element of a document must carry. It
 * has SignedXml compute a throwaway signature and reads the digest that SignedXml filled in.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace RemoteSignatureXml
{
    /// <summary>
    /// 文書内のIDを指す Reference。SignedXml が検証時に計算するものと同じダイジェスト値を求めます
    /// </summary>
    internal class RSReference
    {
        private readonly XmlDocument _document;
        private readonly string _uri;

        public RSReference(XmlDocument document, string uri)
        {
            _document = document;
            _uri = uri;
        }

        public string GetDigestValueAsBase64(string digestMethod)
        {
            var reference = new Reference(_uri) { DigestMethod = digestMethod };
            var signedXml = new SignedXml(_document);
            signedXml.AddReference(reference);
            // ダイジェストは SignedXml 自身に計算させます。署名値は使わないので鍵は使い捨てです
            using (var key = new HMACSHA256(new byte[32]))
            {
                signedXml.ComputeSignature(key);
            }
            // DigestValue is only filled by ComputeSignature, so it must be read after that call;
            // Base64 is the form a DigestValue element holds.
            return Convert.ToBase64String(reference.DigestValue);
        }
    }
}
