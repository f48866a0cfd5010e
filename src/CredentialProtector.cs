/*
 * Keeps user credentials in two forms: Windows DPAPI protection tied to the current user, and
 * password-based AES encryption that produces a Base64 message made of an 8-byte header, an 8-byte
 * salt and the CBC ciphertext. EncryptText and DecryptText both pass the password and salt through
 * DeriveKeyAndIv, so the same password and salt always rebuild the same key and IV.
 * GenerateRandomHex supplies a fresh salt in the hex form EncryptText expects. SecureString
 * helpers convert between protected and plain text, and BuildDisplayText re-derives the key and IV
 * from an encrypted message to show them as hex. RunShellCommand and FindLineContaining capture
 * one line of output from a hidden shell process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Localization;

namespace App.Connections
{
    public class CredentialProtector
    {
        /// <summary>
        /// Extra entropy mixed into every DPAPI call. Protect and unprotect must use the same
        /// bytes, so changing this string table entry makes stored values unreadable, and
        /// UnprotectToSecureString then returns an empty SecureString for them.
        /// </summary>
        private static readonly byte[] Entropy = Encoding.Unicode.GetBytes(StringTable.StringAt717());

        /// <summary>
        /// Reads the SecureString into a managed string, encodes it as UTF-16, protects it for the
        /// current Windows user and returns Base64, which UnprotectToSecureString reverses. Only
        /// the same user account can unprotect the result.
        /// </summary>
        public static string ProtectSecureString(SecureString secureText)
        {
            return Convert.ToBase64String(
                ProtectedData.Protect(
                    Encoding.Unicode.GetBytes(ToPlainString(secureText)),
                    Entropy,
                    DataProtectionScope.CurrentUser)
                );
        }

        public static SecureString UnprotectToSecureString(string protectedText)
        {
            // Any failure yields an empty SecureString instead of an exception, including invalid
            // Base64, data protected by another user, or data protected with other entropy. An
            // empty result can therefore mean a stored empty value or a failed unprotect. The
            // success result is read-only; the fallback is not.
            try {
                var data = ProtectedData.Unprotect(
                    Convert.FromBase64String(protectedText),
                    Entropy,
                    DataProtectionScope.CurrentUser);
                return ToSecureString(Encoding.Unicode.GetString(data));
            } catch {
                return new SecureString();
            }
        }

        public static SecureString ToSecureString(string text)
        {
            var secure = new SecureString();
            // Null, or text equal to StringTable.GetText005(), yields an empty SecureString.
            if (text != null && text != StringTable.GetText005()) {
                foreach (var character in text) {
                    secure.AppendChar(character);
                }
            }
            // Once sealed read-only, any later AppendChar or other modification throws
            // InvalidOperationException.
            secure.MakeReadOnly();
            return secure;
        }

        public static string ToPlainString(SecureString secureText)
        {
            var buffer = string.Empty;
            // Copies the SecureString into an unmanaged BSTR and builds a managed string from it.
            // The finally block zero-frees the BSTR, so the unmanaged copy is cleared even if the
            // conversion throws.
            var bstr = Marshal.SecureStringToBSTR(secureText);
            try {
                buffer = Marshal.PtrToStringBSTR(bstr);
            } finally {
                Marshal.ZeroFreeBSTR(bstr);
            }
            return buffer;
        }

        /// <summary>
        /// Bytes 8 to 15 of the decoded message are the salt, matching the layout EncryptText
        /// writes. The key and IV are re-derived from the given password and shown as hex, and
        /// isOptional picks which pair of string table labels comes before the password and salt.
        /// Invalid Base64, or a message shorter than 16 bytes, is caught and written to the
        /// console. Because the salt is read first, such a failure returns an empty string.
        /// </summary>
        public static string BuildDisplayText(string encryptedInputAsBase64String, string password, bool isOptional)
        {
            var strBuilder = new StringBuilder();
            byte[] key, iv;

            var salt = new byte[8];
            try {
                Buffer.BlockCopy(
                    Convert.FromBase64String(encryptedInputAsBase64String),
                    8,
                    salt,
                    0,
                    salt.Length);
                DeriveKeyAndIv(password, salt, out key, out iv);
                var hashedKeyInAsHex = BytesToHex(key);
                var hashedSaltInAsHex = BytesToHex(salt);
                var hashedIVInAsHex = BytesToHex(iv);

                strBuilder.Append(StringTable.StringAt701());
                strBuilder.Append(encryptedInputAsBase64String);

                strBuilder.Append(StringTable.StringAt702());

                if (isOptional) {
                    // The long form, with salt, key and IV as hex, is used unless the salt hex
                    // equals StringTable.GetText005(); in that case only the label and password
                    // are appended.
                    if (hashedSaltInAsHex != StringTable.GetText005())
                        strBuilder.Append($"{StringTable.StringAt703()}{password}{StringTable.StringAt704()}{hashedSaltInAsHex}{StringTable.StringAt705()}{hashedKeyInAsHex}{StringTable.StringAt706()}{hashedIVInAsHex}");
                    else {
                        strBuilder.Append($"{StringTable.StringAt703()}{password}");
                    }
                }
                else {
                    if (hashedSaltInAsHex != StringTable.GetText005())
                        strBuilder.Append($"{StringTable.StringAt707()}{password}{StringTable.StringAt708()}{hashedSaltInAsHex}{StringTable.StringAt705()}{hashedKeyInAsHex}{StringTable.StringAt706()}{hashedIVInAsHex}");
                    else {
                        strBuilder.Append($"{StringTable.StringAt707()}{password}");
                    }
                }
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// Runs a command in a hidden shell process
        /// and returns the output line that follows the echoed command
        /// </summary>
        /// <param name="command">command to run</param>
        /// <returns>output line of the command</returns>
        public static string RunShellCommand(string command)
        {
            // Returned unchanged when the process fails to start or throws.
            var result = StringTable.GetText005();
            Process p = null;
            try {
                p = new Process() {
                    StartInfo = new ProcessStartInfo() {
                        FileName = StringTable.StringAt709(),
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        RedirectStandardInput = true,
                        CreateNoWindow = true
                    }
                };
                p.Start();
                // Stderr is read asynchronously with no handler attached, so it drains in the
                // background. Without this, a full stderr pipe could block the child while this
                // thread waits on stdout.
                p.BeginErrorReadLine();

                p.StandardInput.WriteLine(command);
                // A second line, StringTable.StringAt710(), follows the command. ReadToEnd below
                // only returns once the shell closes stdout, so the shell has to exit for the call
                // to finish.
                p.StandardInput.WriteLine(StringTable.StringAt710());

                // grab our entire information stream and parse it down to the value we are interested in
                while (!p.StandardOutput.EndOfStream) {
                    // ReadToEnd consumes the whole stream, so the loop body normally runs once.
                    // The output is split on '\n' and FindLineContaining picks the line after the
                    // one containing the command text.
                    result = FindLineContaining(p.StandardOutput.ReadToEnd().Split(new[] { '\n' }), command);
                }
                p.WaitForExit();
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
            } finally {
                // Runs on both the success and failure paths; p is still null if constructing the
                // Process threw.
                p?.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Returns the line after the first one containing search, with a trailing '\r' removed.
        /// For example, with lines {"a", "cmd x", "42\r"} and search "cmd", index is 2 at the break
        /// and "42" is returned. If no line matches, or the match is the last line, index reaches
        /// lines.Length and StringTable.GetText005() is returned.
        /// </summary>
        public static string FindLineContaining(string[] lines, string search)
        {
            var index = 0;
            foreach (var line in lines) {
                index++;
                if (line.Contains(search)) {
                    break;
                }
            }

            return index < lines.Length ? lines[index].TrimEnd('\r') : StringTable.GetText005();
        }

        /// <summary>
        /// DecryptText and BuildDisplayText always read an 8-byte salt at offset 8. For the result
        /// to decrypt, saltHex must therefore be 16 hex digits, as GenerateRandomHex produces.
        /// </summary>
        public static string EncryptText(string plainText, string password, string saltHex)
        {
            byte[] key, iv;

            var salt = HexToBytes(saltHex);
            DeriveKeyAndIv(password, salt, out key, out iv);

            var data = EncryptBytes(plainText, key, iv);
            var message = new byte[salt.Length + data.Length + 8];
            // Copies exactly 8 bytes of the ASCII header text, so the string table entry must
            // encode to at least 8 bytes or BlockCopy throws.
            Buffer.BlockCopy(Encoding.ASCII.GetBytes(StringTable.StringAt711()), 0, message, 0, 8);
            Buffer.BlockCopy(salt, 0, message, 8, salt.Length);
            Buffer.BlockCopy(data, 0, message, salt.Length + 8, data.Length);

            return Convert.ToBase64String(message);
        }

        public static string DecryptText(string encryptedBase64, string password)
        {
            var message = Convert.FromBase64String(encryptedBase64);

            // Splits the message using the layout EncryptText writes: bytes 0 to 7 are skipped as
            // the header, bytes 8 to 15 are the salt and the rest is ciphertext.
            var salt = new byte[8];
            // A message shorter than 16 bytes gives a negative length here, and the allocation
            // throws.
            var data = new byte[message.Length - salt.Length - 8];
            Buffer.BlockCopy(message, 8, salt, 0, salt.Length);
            Buffer.BlockCopy(message, salt.Length + 8, data, 0, data.Length);

            byte[] key, iv;
            DeriveKeyAndIv(password, salt, out key, out iv);

            return DecryptBytes(data, key, iv);
        }

        /// <summary>
        /// Repeatedly hashes the previous digest, then the UTF-8 password bytes, then the salt with
        /// MD5, appending each 16-byte digest until 48 bytes exist. The first round hashes only
        /// password and salt because hashBytes starts empty. Exactly three rounds D1, D2 and D3
        /// always run: the key is D1 followed by D2 (32 bytes) and the IV is D3 (16 bytes). The
        /// result depends only on password and salt, which is what lets decryption rebuild the key.
        /// </summary>
        private static void DeriveKeyAndIv(string password, byte[] salt, out byte[] key, out byte[] iv)
        {
            var saltedHash = new List<byte>(48);
            var psswdAsBytes = Encoding.UTF8.GetBytes(password);
            var hashBytes = new byte[0];
            using (var md5 = MD5.Create()) {
                bool hashedKeyGenerated = false;
                while (!hashedKeyGenerated) {
                    var saltedPassword = new byte[hashBytes.Length + psswdAsBytes.Length + salt.Length];
                    Buffer.BlockCopy(hashBytes, 0, saltedPassword, 0, hashBytes.Length);
                    Buffer.BlockCopy(psswdAsBytes, 0, saltedPassword, hashBytes.Length, psswdAsBytes.Length);
                    Buffer.BlockCopy(salt, 0, saltedPassword, hashBytes.Length + psswdAsBytes.Length, salt.Length);

                    hashBytes = md5.ComputeHash(saltedPassword);
                    saltedHash.AddRange(hashBytes);

                    if (saltedHash.Count >= 48) {
                        hashedKeyGenerated = true;
                    }
                }

                key = new byte[32];
                iv = new byte[16];
                saltedHash.CopyTo(0, key, 0, 32);
                saltedHash.CopyTo(32, iv, 0, 16);

                md5.Clear();
            }
        }

        private static byte[] EncryptBytes(string plainText, byte[] key, byte[] iv)
        {
            // An empty plaintext is rejected like null, so EncryptText cannot encrypt an empty
            // string.
            if (plainText == null || plainText.Length <= 0) {
                throw new ArgumentNullException(StringTable.StringAt712());
            }
            if (key == null || key.Length == 0) {
                throw new ArgumentNullException(StringTable.StringAt713());
            }
            if (iv == null || iv.Length == 0) {
                throw new ArgumentNullException(StringTable.StringAt714());
            }

            byte[] encrypted;
            AesManaged aes = null;

            try {
                // A 256-bit key and a 128-bit block match the 32-byte key and 16-byte IV from
                // DeriveKeyAndIv; other sizes would reject those arrays.
                aes = new AesManaged {
                    Mode = CipherMode.CBC,
                    KeySize = 256,
                    BlockSize = 128,
                    Key = key,
                    IV = iv
                };

                var encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (var msEncrypt = new MemoryStream()) {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write)) {
                        // The StreamWriter encodes the text as UTF-8 by default. Closing it also
                        // closes the CryptoStream, which writes the final padded block.
                        using (var swEncrypt = new StreamWriter(csEncrypt)) {
                            swEncrypt.Write(plainText);
                            swEncrypt.Flush();
                            swEncrypt.Close();
                        }
                    }

                    // Read only after the writer and CryptoStream are closed; reading earlier
                    // would miss the final padded block.
                    encrypted = msEncrypt.ToArray();
                }
            } finally {
                // Clears the algorithm's key material whether or not encryption threw.
                aes?.Clear();
            }

            return encrypted;
        }

        /// <summary>
        /// Mirrors EncryptBytes with the same mode, sizes and argument checks. The StreamReader
        /// decodes the text, and the CryptoStream strips the PKCS7 padding, which is the AesManaged
        /// default. A wrong password usually surfaces here as a CryptographicException during
        /// padding removal.
        /// </summary>
        private static string DecryptBytes(byte[] cipherText, byte[] key, byte[] iv)
        {
            if (cipherText == null || cipherText.Length == 0) {
                throw new ArgumentNullException(StringTable.StringAt715());
            }
            if (key == null || key.Length == 0) {
                throw new ArgumentNullException(StringTable.StringAt713());
            }
            if (iv == null || iv.Length == 0) {
                throw new ArgumentNullException(StringTable.StringAt714());
            }

            string plaintext;
            AesManaged aes = null;

            try {
                aes = new AesManaged {
                    Mode = CipherMode.CBC,
                    KeySize = 256,
                    BlockSize = 128,
                    Key = key,
                    IV = iv
                };

                var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (var msDecrypt = new MemoryStream(cipherText)) {
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read)) {
                        using (var srDecrypt = new StreamReader(csDecrypt)) {
                            plaintext = srDecrypt.ReadToEnd();
                            srDecrypt.Close();
                        }
                    }
                }
            } finally {
                aes?.Clear();
            }

            return plaintext;
        }

        /// <summary>
        /// converts a hex string into a byte array
        /// </summary>
        /// <param name="hex">hex string to convert</param>
        /// <returns>byte array of converted hex string</returns>
        public static byte[] HexToBytes(string hex)
        {
            // Each pair of characters becomes one byte, parsed as base 16 regardless of case, so
            // "0aFF" yields {0x0A, 0xFF}. An odd length makes the last Substring throw, and a
            // non-hex character makes Convert.ToByte throw FormatException.
            var numChars = hex.Length;
            var buff = new byte[numChars / 2];
            for (var s = 0; s < numChars; s += 2) {
                buff[s / 2] = Convert.ToByte(hex.Substring(s, 2), 16);
            }

            return buff;
        }

        public static string BytesToHex(byte[] bytes)
        {
            var builder = new StringBuilder(bytes.Length * 2);
            var hexDigits = StringTable.StringAt716();
            foreach (var value in bytes) {
                // interpret lower and higher order of each byte as if it was a base-16 (hex) value
                builder.Append(hexDigits[value >> 4]);
                // The high nibble and the low nibble each index the StringTable.StringAt716()
                // digit table, so that table needs at least 16 characters. For the byte 0x3C the
                // indices are 3 and 12.
                builder.Append(hexDigits[value & 0x0F]);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Eight cryptographically random bytes become 16 hex characters, exactly the 8-byte salt
        /// that the EncryptText layout needs.
        /// </summary>
        public static string GenerateRandomHex()
        {
            using (var rng = new RNGCryptoServiceProvider()) {
                var data = new byte[8];
                rng.GetBytes(data);
                return BytesToHex(data);
            }
        }
    }
}
