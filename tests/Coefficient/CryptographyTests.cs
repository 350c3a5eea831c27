/*
 * Checks the encryption and hashing extension methods: password-based string encryption, a byte
 * round trip for each of three symmetric algorithms, and MD5 and SHA-1 digests given as uppercase
 * hex.
 */
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace TrayScript.Tests.Coefficient
{
    public class CryptographyTests
    {
        [Fact]
        public void StringsEncryptAndDecryptWithThePassword()
        {
            string secret = "tray script secret".EncryptAsUTF8String("pass");
            Assert.NotEqual("tray script secret", secret);
            Assert.Equal("tray script secret", secret.DecryptAsUTF8String("pass"));
            // ThrowsAny also accepts types derived from CryptographicException, unlike Throws, so
            // any such failure on a wrong password passes.
            Assert.ThrowsAny<CryptographicException>(() => secret.DecryptAsUTF8String("wrong"));
        }

        [Theory]
        [InlineData(SymmetricAlgorithmType.Rijndael)]
        [InlineData(SymmetricAlgorithmType.DES)]
        [InlineData(SymmetricAlgorithmType.RC2)]
        public void BytesRoundTripThroughEachAlgorithm(SymmetricAlgorithmType algorithm)
        {
            // 20 bytes is not a multiple of the 8-byte DES and RC2 blocks or the default 16-byte
            // Rijndael block, so padding is exercised.
            byte[] data = Encoding.ASCII.GetBytes("0123456789abcdef0123");
            byte[] encrypted = data.SymmetricEncryptBytes(algorithm, "pass");
            Assert.NotEqual(data, encrypted);
            Assert.Equal(data, encrypted.SymmetricDecryptBytes(algorithm, "pass"));
        }

        [Fact]
        public void HashesMatchTheKnownDigests()
        {
            byte[] abc = Encoding.ASCII.GetBytes("abc");
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", abc.MD5Hash());
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", abc.SHA1Hash());
            // MD5 yields 16 bytes, which is 32 hex characters.
            Assert.Equal(32, "abc".MD5Hash().Length);
            // Letters beyond ASCII are hashed as themselves.
            Assert.NotEqual("\u00e9".SHA1Hash(), "\u00e8".SHA1Hash());
            Assert.NotEqual("\u00e9".MD5Hash(), "\u00e8".MD5Hash());
            // Changing only the last letter must change the digest.
            Assert.NotEqual("abc".SHA1Hash(), "abd".SHA1Hash());
        }
    }
}
