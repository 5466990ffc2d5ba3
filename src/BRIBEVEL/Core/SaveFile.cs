/*
 * Reads and writes a text file at path/name, encrypted with a key and IV derived from a secret.
 * Write and Read build the same Rijndael cipher in the same way, so content written with one
 * secret reads back correctly only with that secret.
 */
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace BRIBEVEL.Core
{
    public class SaveFile
    {
        // Fields.
        private string _name;
        private string _path;

        // Constructor.
        public SaveFile (string name, string path)
        {
            _name = name;
            _path = path;
        }

        // Fullname: path/name.
        public string FullPath { get { return _path + "/" + _name; } }

        // Returns true if save file exists.
        public bool Exists
        {
            // A null or empty name counts as absent without touching the disk.
            get { return !string.IsNullOrEmpty(_name) && File.Exists(FullPath); }
        }

        public void Delete()
        {
            File.Delete(FullPath);
        }

        // Writes a string to an encrypted save file.
        public void Write (string secret, string content)
        {
            using (var cryptoProvider = Rijndael.Create())
            {
                // Read builds the same salt, so both methods derive identical key and IV from the
                // same secret.
                byte[] salt = new byte[8];
                var provider = new Rfc2898DeriveBytes(secret, salt);
                cryptoProvider.Key = provider.GetBytes(32);
                // The IV is the next 16 bytes of the same derivation, so key and IV differ but
                // both come from the secret.
                cryptoProvider.IV = provider.GetBytes(16);
                var crypto = cryptoProvider.CreateEncryptor(cryptoProvider.Key, cryptoProvider.IV);
                // File.Create overwrites an existing file; disposing the CryptoStream writes the
                // final padded block, so the file is complete only once these using blocks end.
                using (Stream fileStream = File.Create(FullPath))
                using (CryptoStream cryptoStream = new CryptoStream(fileStream, crypto, CryptoStreamMode.Write))
                using (StreamWriter stream = new StreamWriter(cryptoStream))
                    stream.Write(content);
            }
        }

        // Returns the content of an encrypted save file as a string.
        public string Read (string secret)
        {
            string content = string.Empty;
            using (var cryptoProvider = Rijndael.Create())
            {
                byte[] salt = new byte[8];
                var provider = new Rfc2898DeriveBytes(secret, salt);
                cryptoProvider.Key = provider.GetBytes(32);
                cryptoProvider.IV = provider.GetBytes(16);
                var crypto = cryptoProvider.CreateDecryptor(cryptoProvider.Key, cryptoProvider.IV);
                using (Stream fileStream = File.OpenRead(FullPath))
                using (CryptoStream cryptoStream = new CryptoStream(fileStream, crypto, CryptoStreamMode.Read))
                using (StreamReader stream = new StreamReader(cryptoStream))
                    content = stream.ReadToEnd();
            }
            return content;
        }
    }
}
