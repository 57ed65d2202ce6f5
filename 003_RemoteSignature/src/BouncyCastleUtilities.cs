using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using RemoteSignature.Extensions;

namespace RemoteSignature
{
    /// <summary>
    /// Loads a PKCS#12 store with BouncyCastle and saves it again, so that the resulting
    /// X509Certificate2 carries the private key.
    /// </summary>
    internal static class BouncyCastleUtilities
    {
        /// <summary>
        /// 秘密鍵+証明書を取得します
        /// </summary>
        /// <param name="storeData"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static X509Certificate2 TakeCertificate(byte[] storeData, SecureString password)
        {
            var builder = new Pkcs12StoreBuilder();
            var store = builder.Build();

            // 秘密鍵取得
            using (var buffer = new MemoryStream(storeData, false))
            {
                store.Load(buffer, password.ToPlainString().ToCharArray());
            }

            // Only the first alias that holds a key is used; chain certificates are skipped. A
            // store without a key makes First throw InvalidOperationException.
            string alias = store.Aliases.Cast<string>().First(store.IsKeyEntry);
            var cert = store.GetCertificate(alias);
            var key = store.GetKey(alias);

            // Re-registers the key with only the leaf certificate before the store is saved again.
            store.SetKeyEntry(alias, new AsymmetricKeyEntry(key.Key), new[] { cert });
            using (var source = new MemoryStream())
            {
                // Saved with an empty password, not a null one: Mono cannot load a store saved
                // without a password, and the constructor below loads it with "".
                store.Save(source, new char[0], new SecureRandom());

                // 変換して作成したstoreDataをバイトに変換
                source.Seek(0, SeekOrigin.Begin);
                return new X509Certificate2(source.ToArray(), ""); // CSP有りの特殊な作り方
            }
        }
    }
}
