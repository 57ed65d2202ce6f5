using System.IO;
using System.Security;
using System.Security.Cryptography.X509Certificates;

namespace RemoteSignature
{
    /// <summary>
    /// 電子証明書を格納したストア
    /// </summary>
    public class CertificateStore
    {
        /// <summary>
        /// Raw PKCS#12 bytes as passed in. Every TakeCertificate call parses them again with the
        /// password given to that call.
        /// </summary>
        private byte[] StoreData { get; }

        /// <summary>
        /// 電子証明書のパスから作ります
        /// </summary>
        /// <param name="storePath"></param>
        public CertificateStore(string storePath) : this(File.ReadAllBytes(storePath)) { }

        /// <summary>
        /// 電子証明書のFileInfoから作ります
        /// </summary>
        /// <param name="storeFile"></param>
        public CertificateStore(FileInfo storeFile) : this(File.ReadAllBytes(storeFile.FullName)) { }

        /// <summary>
        /// 電子証明書のバイト配列から作ります
        /// </summary>
        /// <param name="storeData"></param>
        public CertificateStore(byte[] storeData)
        {
            StoreData = storeData;
        }

        /// <summary>
        /// 電子証明書を取得します
        /// </summary>
        /// <param name="password">P12ファイルのパスワード。実行中にだけ使うので、最初に一度だけ入力できれば良い。安全のため入力をSecureString形式にすることを推奨する。</param>
        /// <returns></returns>
        public X509Certificate2 TakeCertificate(SecureString password)
        {
            return TakeCertificate(StoreData, password);
        }

        /// <summary>
        /// 電子証明書を取得します
        /// </summary>
        /// <param name="storeData"></param>
        /// <param name="password">P12ファイルのパスワード。実行中にだけ使うので、最初に一度だけ入力できれば良い。安全のため入力をSecureString形式にすることを推奨する。</param>
        /// <returns></returns>
        public static X509Certificate2 TakeCertificate(byte[] storeData, SecureString password)
        {
            // Static form converts bytes without keeping a CertificateStore instance.
            return BouncyCastleUtilities.TakeCertificate(storeData, password);
        }
    }
}
