using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encryption and cryptography methods.
/// </summary>
public static class Cryptography
{
  #region MD5 Hashing

  /// <summary>
  /// Obtains the salted MD5 hash value for the text.
  /// </summary>
  /// <param name="text">Text to hash.</param>
  /// <returns>Hash.</returns>
  public static string MD5Hash(this string text)
  {
    return MD5Hash(text, hashSalt);
  }

  /// <summary>
  /// Obtains the MD5 hash value for the text with a salt.
  /// </summary>
  /// <param name="text">Text to hash.</param>
  /// <param name="salt">Salt to use with hash computation.</param>
  /// <returns>Hash.</returns>
  public static string MD5Hash(this string text, Guid salt)
  {
    MD5CryptoServiceProvider csp = new MD5CryptoServiceProvider();
    csp.ComputeHash(Encoding.UTF8.GetBytes(salt.ToString() + text));
    return HashToString(csp);
  }

  /// <summary>
  /// Obtains the MD5 hash value for an array of bytes.
  /// </summary>
  /// <param name="data">Data to hash.</param>
  /// <returns>Hash.</returns>
  public static string MD5Hash(this byte[] data)
  {
    MD5CryptoServiceProvider csp = new MD5CryptoServiceProvider();
    csp.ComputeHash(data);
    return HashToString(csp);
  }

  /// <summary>
  /// Obtains the MD5 hash value for the file.
  /// </summary>
  /// <param name="file">File to hash.</param>
  /// <returns>Hash.</returns>
  public static string MD5HashFile(string file)
  {
    MD5CryptoServiceProvider csp = new MD5CryptoServiceProvider();
    FileStream fs = null;

    try
    {
      fs = new FileStream(file, FileMode.Open, FileAccess.Read);
      csp.ComputeHash(fs);
    }
    finally
    {
      Coefficient.Jade.Miscellaneous.CleanDispose(ref fs);
    }
    return HashToString(csp);
  }

  #endregion // MD5 Hashing

  #region SHA1 Hashing

  /// <summary>
  /// Obtains the SHA1 hash value for the text.
  /// </summary>
  /// <param name="text">Text to hash.</param>
  /// <returns>Hash.</returns>
  public static string SHA1Hash(this string text)
  {
    return SHA1Hash(text, hashSalt);
  }

  /// <summary>
  /// Obtains the SHA1 hash value for the text with a Salt.
  /// </summary>
  /// <param name="text">Text to hash.</param>
  /// <param name="salt">Salt to use with hash computation.</param>
  /// <returns>Hash.</returns>
  public static string SHA1Hash(this string text, Guid salt)
  {
    SHA1CryptoServiceProvider csp = new SHA1CryptoServiceProvider();
    csp.ComputeHash(Encoding.UTF8.GetBytes(salt.ToString() + text));
    return HashToString(csp);
  }

  /// <summary>
  /// Obtains the SHA1 hash value for an array of bytes.
  /// </summary>
  /// <param name="data">Data to hash.</param>
  /// <returns>Hash.</returns>
  public static string SHA1Hash(this byte[] data)
  {
    SHA1CryptoServiceProvider csp = new SHA1CryptoServiceProvider();
    csp.ComputeHash(data);
    return HashToString(csp);
  }

  /// <summary>
  /// Obtains the SHA1 hash value for the file.
  /// </summary>
  /// <param name="file">File to hash.</param>
  /// <returns>Hash.</returns>
  public static string SHA1HashFile(string file)
  {
    SHA1CryptoServiceProvider csp = new SHA1CryptoServiceProvider();
    FileStream fs = null;

    try
    {
      fs = new FileStream(file, FileMode.Open, FileAccess.Read);
      csp.ComputeHash(fs);
    }
    finally
    {
      Coefficient.Jade.Miscellaneous.CleanDispose(ref fs);
    }
    return HashToString(csp);
  }

  #endregion // SHA1 Hashing

  #region helper methods

  /// <summary>
  /// Translates the result of a hash into a string.
  /// </summary>
  /// <param name="algorithm">Hash algorithm that was used.</param>
  /// <returns>String hash.</returns>
  private static string HashToString(HashAlgorithm algorithm)
  {
    byte[] bytes = algorithm.Hash;
    StringBuilder temp = new StringBuilder();

    foreach (byte bit in bytes)
    {
      temp.Append(string.Format("{0:X2}", bit));
    }

    return temp.ToString();
  }

  #endregion // helper methods

  #region stream encryption

  /// <summary>
  /// Encrypts the read stream and writes its to the write stream using a symmetric
  /// algorithm.
  /// </summary>
  /// <param name="streamIn">Stream to encrypt.</param>
  /// <param name="streamOut">Stream to write the encrypted data.</param>
  /// <param name="algorithm">Symmetric algorithm to use.</param>
  /// <param name="password">Password for the encryption.</param>
  public static void SymmetricEncryptStream(
      Stream streamIn,
      Stream streamOut,
      SymmetricAlgorithmType algorithm,
      string password)
  {
    SymmetricAlgorithm csp = InitializeAlgorithm(algorithm, password);

    ICryptoTransform encryptor = csp.CreateEncryptor();
    CryptoStream cryptoStream = new CryptoStream(
      streamOut,
      encryptor,
      CryptoStreamMode.Write);

    StreamExtensions.ToStream(streamIn, cryptoStream, 8192, (int)streamIn.Length);
    cryptoStream.FlushFinalBlock();
  }

  /// <summary>
  /// Decrypts the read stream and writes its to the write stream using a symmetric
  /// algorithm.
  /// </summary>
  /// <param name="streamIn">Stream to decrypt.</param>
  /// <param name="streamOut">Stream to write the decrypted data.</param>
  /// <param name="algorithm">Symmetric algorithm to use.</param>
  /// <param name="password">Password for the encryption.</param>
  public static void SymmetricDecryptStream(
      Stream streamIn,
      Stream streamOut,
      SymmetricAlgorithmType algorithm,
      string password)
  {
    SymmetricAlgorithm csp = InitializeAlgorithm(algorithm, password);

    ICryptoTransform decryptor = csp.CreateDecryptor();
    CryptoStream cryptoStream = new CryptoStream(
      streamOut,
      decryptor,
      CryptoStreamMode.Write);

    StreamExtensions.ToStream(streamIn, cryptoStream, 8192, (int)streamIn.Length);
    cryptoStream.FlushFinalBlock();
  }

  #endregion // stream encryption

  #region byte array encryption

  /// <summary>
  /// Encrypts the bytes using the symmetric algorithm.
  /// </summary>
  /// <param name="data">Data to encrypt.</param>
  /// <param name="algorithm">Symmetric algorithm to use.</param>
  /// <param name="password">Password to use.</param>
  /// <returns>Encrypted data.</returns>
  public static byte[] SymmetricEncryptBytes(
      this byte[] data,
      SymmetricAlgorithmType algorithm,
      string password)
  {
    MemoryStream inStream = new MemoryStream(data);
    MemoryStream outStream = new MemoryStream(data.Length + 1024);

    SymmetricEncryptStream(inStream, outStream, algorithm, password);

    outStream.Seek(0, SeekOrigin.Begin);
    byte[] retValue = new byte[outStream.Length];
    outStream.Read(retValue, 0, (int)outStream.Length);

    return retValue;
  }

  /// <summary>
  /// Decrypts the bytes using the symmetric algorithm.
  /// </summary>
  /// <param name="data">Data to decrypt.</param>
  /// <param name="algorithm">Symetric algorithm to use.</param>
  /// <param name="password">Password to use.</param>
  /// <returns>Decrypted data.</returns>
  public static byte[] SymmetricDecryptBytes(
      this byte[] data,
      SymmetricAlgorithmType algorithm,
      string password)
  {
    MemoryStream inStream = new MemoryStream(data);
    MemoryStream outStream = new MemoryStream(data.Length);

    SymmetricDecryptStream(inStream, outStream, algorithm, password);

    outStream.Seek(0, SeekOrigin.Begin);
    byte[] retValue = new byte[outStream.Length];
    outStream.Read(retValue, 0, (int)outStream.Length);

    return retValue;
  }

  #endregion // byte array encryption

  #region helper methods

  private static SymmetricAlgorithm InitializeAlgorithm(
      SymmetricAlgorithmType algorithm,
      string password)
  {
    // algorithm environment
    SymmetricAlgorithm csp = GetSymmetricAlgorithm(algorithm);
    Guid salt = new Guid("337B57D8-B888-48e3-9451-FC86EACF4DF8");
    Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(password, salt.ToByteArray());

    // initialize the symmetric algorithm
    csp.Mode = System.Security.Cryptography.CipherMode.CBC;
    csp.Key = pdb.GetBytes(csp.LegalKeySizes[0].MaxSize / 8);
    csp.IV = pdb.GetBytes(csp.BlockSize / 8); // IV must match the block size

    return csp;
  }

  #endregion // helper methods

  #region simple encryption methods

  /// <summary>
  /// Decrypts an encrypted string.
  /// </summary>
  /// <param name="text">The encrypted string.</param>
  /// <param name="password">The password used to encrypt the original string.</param>
  /// <param name="encoder">The encoder used to encrypt the original string.</param>
  /// <returns>The decrypted string.</returns>
  public static string DecryptAsString(this string text,
                                       string password,
                                       Encoding encoder)
  {
    // text is from a BASE 64 encoding
    byte[] inBytes = Convert.FromBase64String(text);

    // 'wrap' the bytes into a stream
    MemoryStream inStream = new MemoryStream(inBytes, false);
    MemoryStream outStream = new MemoryStream(text.Length + 1024);

    // decrypt the stream
    SymmetricDecryptStream(inStream, outStream, SymmetricAlgorithmType.Rijndael, password);
    outStream.Seek(0, SeekOrigin.Begin);
    
    return encoder.GetString(outStream.GetBuffer(), 0, (int)outStream.Length);
  }

  /// <summary>
  /// Decrypts an encrypted string.  Uses ASCII encoder for output string.
  /// </summary>
  /// <param name="text">The encrypted string.</param>
  /// <param name="password">The password used to encrypt the original string.</param>
  /// <returns>The decrypted string.</returns>
  public static string DecryptAsAsciiString(this string text,
                                             string password)
  {
    return text.DecryptAsString(password, Encoding.ASCII);
  }

  /// <summary>
  /// Decrypts an encrypted string.  Uses Unicode encoder for output string.
  /// </summary>
  /// <param name="text">The encrypted string.</param>
  /// <param name="password">The password used to encrypt the original string.</param>
  /// <returns>The decrypted string.</returns>
  public static string DecryptAsUnicodeString(this string text,
                                               string password)
  {
    return text.DecryptAsString(password, Encoding.Unicode);
  }

  /// <summary>
  /// Decrypts an encrypted string.  Uses UTF8 encoder for output string.
  /// </summary>
  /// <param name="text">The encrypted string.</param>
  /// <param name="password">The password used to encrypt the original string.</param>
  /// <returns>The decrypted string.</returns>
  public static string DecryptAsUTF8String(this string text,
                                            string password)
  {
    return text.DecryptAsString(password, Encoding.UTF8);
  }

  public static string DecryptAsBytes(this byte[] bytes, 
                                      string password,
                                      Encoding encoder)
  {
    // 'wrap' the bytes into a stream
    MemoryStream inStream = new MemoryStream(bytes, false);
    MemoryStream outStream = new MemoryStream(bytes.Length + 1024);

    // decrypt the stream
    SymmetricDecryptStream(inStream, outStream, SymmetricAlgorithmType.Rijndael, password);
    outStream.Seek(0, SeekOrigin.Begin);

    return encoder.GetString(outStream.GetBuffer(), 0, (int)outStream.Length);
  }

  /// <summary>
  /// Decrypts encrypted bytes.
  /// </summary>
  /// <param name="bytes">The encrypted bytes.</param>
  /// <param name="password">The password used to encrypt the original string.</param>
  public static byte[] DecryptAsBytes(this byte[] bytes, string password)
  {
    // 'wrap' the bytes into a stream
    MemoryStream inStream = new MemoryStream(bytes, false);
    MemoryStream outStream = new MemoryStream(bytes.Length + 1024);

    // decrypt the stream
    SymmetricDecryptStream(inStream, outStream, SymmetricAlgorithmType.Rijndael, password);
    outStream.Seek(0, SeekOrigin.Begin);

    return outStream.ToArray();
  }

  /// <summary>
  /// Encrypts a string.
  /// </summary>
  /// <param name="text">The string to encrypt.</param>
  /// <param name="password">The password to use when encrypting the string.</param>
  /// <param name="encoder">The Encoding to use when encrypting.</param>
  /// <returns>Encrypted BASE64 string.</returns>
  public static string EncryptAsString(this string text,
                                        string password,
                                        Encoding encoder)
  {
    // encode the text
    byte[] outBytes = encoder.GetBytes(text);

    // 'wrap' the bytes into a stream
    MemoryStream inStream = new MemoryStream(outBytes, false);
    MemoryStream outStream = new MemoryStream(text.Length + 1024);

    // encrypt the stream
    SymmetricEncryptStream(inStream, outStream, SymmetricAlgorithmType.Rijndael, password);
    outStream.Seek(0, SeekOrigin.Begin);

    // write the encrypted bytes as a BASE 64 string
    return Convert.ToBase64String(outStream.GetBuffer(), 0, (int)outStream.Length);
  }

  /// <summary>
  /// Encrypts a string using ASCII encoding.
  /// </summary>
  /// <param name="text">The string to encrypt.</param>
  /// <param name="password">The password to use when encrypting the string.</param>
  /// <returns>Encrypted BASE64 string.</returns>
  public static string EncryptAsAsciiString(this string text, string password)
  {
    return text.EncryptAsString(password, Encoding.ASCII);
  }

  /// <summary>
  /// Encrypts a string using Unicode encoding.
  /// </summary>
  /// <param name="text">The string to encrypt.</param>
  /// <param name="password">The password to use when encrypting the string.</param>
  /// <returns>Encrypted BASE64 string.</returns>
  public static string EncryptAsUnicodeString(this string text, string password)
  {
    return text.EncryptAsString(password, Encoding.Unicode);
  }

  /// <summary>
  /// Encrypts a string using UTF8 encoding.
  /// </summary>
  /// <param name="text">The string to encrypt.</param>
  /// <param name="password">The password to use when encrypting the string.</param>
  /// <returns>Encrypted BASE64.</returns>
  public static string EncryptAsUTF8String(this string text, string password)
  {
    return text.EncryptAsString(password, Encoding.UTF8);
  }

  /// <summary>
  /// Encrypts a string using the specified encoding.
  /// </summary>
  /// <param name="text">The string to encrypt.</param>
  /// <param name="password">The password to use when encrypting the string.</param>
  /// <param name="encoder">Encoding to use when encrypting the string.</param>
  /// <returns>Encrypted bytes.</returns>
  public static byte[] EncryptAsBytes(this string text, string password, Encoding encoder)
  {
    // encode the text
    byte[] outBytes = encoder.GetBytes(text);

    // 'wrap' the bytes into a stream
    MemoryStream inStream = new MemoryStream(outBytes, false);
    MemoryStream stream = new MemoryStream(text.Length + 1024);

    // encrypt the stream
    SymmetricEncryptStream(inStream, stream, SymmetricAlgorithmType.Rijndael, password);
    stream.Seek(0, SeekOrigin.Begin);

    byte[] inStreamBytes = new byte[stream.Length];
    stream.Read(inStreamBytes, 0, (int)stream.Length);

    return inStreamBytes;
  }

  /// <summary>
  /// Encrypts an array of bytes 
  /// </summary>
  /// <param name="data">Data to encrypt</param>
  /// <param name="password">The password to use</param>
  /// <returns>Encrypted data</returns>
  public static byte[] EncryptAsBytes(this byte[] data, string password)
  {
    MemoryStream inStream = new MemoryStream(data, false);
    MemoryStream outStream = new MemoryStream(data.Length + 1024);

    SymmetricEncryptStream(inStream, outStream, SymmetricAlgorithmType.Rijndael, password);
    outStream.Seek(0, SeekOrigin.Begin);
    byte[] buff = new byte[outStream.Length];
    outStream.Read(buff, 0, (int)outStream.Length);

    return buff;
  }

  #endregion // simple encryption methods

  #region miscellaneous methods

  /// <summary>
  /// Creates random byte salt.
  /// </summary>
  /// <remarks>
  /// <para>
  /// Salt is suitable for various algorithms including Rfc2898DeriveBytes.
  /// </para>
  /// </remarks>
  /// <param name="Length">Desired length of the salt.</param>
  /// <returns>Random salt.</returns>
  private static byte[] CreateRandomSalt(int Length)
  {
    byte[] buff;
    if (Length >= 1)
    {
      buff = new byte[Length];
    }
    else
    {
      buff = new byte[1];
    }

    // gen salt
    RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
    rng.GetBytes(buff);

    return buff;
  }

  private static SymmetricAlgorithm GetSymmetricAlgorithm(SymmetricAlgorithmType type)
  {
    switch (type)
    {
    case SymmetricAlgorithmType.DES:
      return new DESCryptoServiceProvider();
    case SymmetricAlgorithmType.RC2:
      return new RC2CryptoServiceProvider();
    default:
      return new RijndaelManaged();
    }
  }

  #endregion miscellaneous methods

  #region members

  /// <summary>
  /// static GUID for hashing, random GUID.
  /// </summary>
  private static Guid hashSalt = new Guid("84CA6CDE-BF0D-4708-B72F-CE502C4DCA3E");

  #endregion // members
}
