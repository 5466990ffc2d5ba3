/*
 * Persists a tree of save values with a version number, either as a checked and optionally
 * encrypted ".bin" file or as bare bytes. Saving writes a header (four-byte tag, CRC slot,
 * encryption flag) and then streams the version and root through a SaveStream, which encrypts when
 * a key is given and tracks a CRC of the bytes as stored. That CRC, masked with the key's first
 * four bytes, is then written back into its slot. Loading checks tag, flag and CRC before parsing,
 * and falls back to the ".bkp" copy that each save keeps of the previous file. The raw-byte form
 * carries no header, CRC or encryption.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace BRIBEVEL.Core
{
    public class SaveDocument
    {
        /// <summary>
        /// Version given to documents built without one, and to the empty document FromRawBytes
        /// returns for null or empty input.
        /// </summary>
        public const int UndefinedVersion = 0;

        #region Private Members

        /// <summary>
        /// Four-byte file identifier; loading returns null unless a file starts with exactly these
        /// bytes.
        /// </summary>
        private static readonly byte[] BinaryTag = new byte[] { (byte)'F', (byte)'S', (byte)'D', (byte)'1' };
        /// <summary>
        /// Appended to the ".bin" path to name the copy of the previous save; LoadFromBinary also
        /// compares it with Path.GetExtension to tell a backup path from a primary one.
        /// </summary>
        private static readonly string BackupExtension = ".bkp";
        #endregion

        #region Public Constructors

        public SaveDocument()
        {
            this.Version = UndefinedVersion;
            this.Root = new SaveObject();
        }

        public SaveDocument(int version)
        {
            this.Version = version;
            this.Root = new SaveObject();
        }

        /// <summary>
        /// Root is stored as given; it must be non-null before saving or ToRawBytes, because
        /// WriteBinary calls into it.
        /// </summary>
        public SaveDocument(int version, SaveObject root)
        {
            this.Version = version;
            this.Root = root;
        }

        public SaveDocument(SaveObject root)
        {
            this.Version = UndefinedVersion;
            this.Root = root;
        }
        #endregion

        #region Public Properties

        public SaveObject Root { get; set; }
        public int Version { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Writes the version as a four-byte int and then the root. The KeyStore is fresh for each
        /// write, so key references only point back into this document, matching the fresh store
        /// ReadBinary uses.
        /// </summary>
        private void WriteBinary(BinaryWriter writer)
        {
            writer.Write(this.Version);
            this.Root.WriteBinary(writer, new KeyStore());
        }

        private void ReadBinary(BinaryReader reader)
        {
            // Reads in the same order WriteBinary wrote; the items are added to the Root object
            // already in place.
            this.Version = reader.ReadInt32();
            this.Root.ReadBinary(reader, new KeyStore());
        }
        #endregion

        #region Save Methods

        public bool Save(string savePath, byte[] encryptionKey)
        {
            // The ".bin" suffix is added here, so callers pass the path without an extension; Load
            // and GetCreationDateUtc add the same suffix.
            return SaveToBinary(savePath + ".bin", encryptionKey);
        }
        public bool Save(string savePath)
        {
            return Save(savePath, null);
        }

        #region Binary Save

        /// <summary>
        /// Writes the whole file to "&lt;path&gt;.tmp" first, so a failed write leaves the current
        /// save untouched. Only then is the current file renamed to ".bkp", replacing an older
        /// backup, and the temp file renamed into place. Any exception, including one from a key
        /// shorter than four bytes, is logged and turned into false.
        /// </summary>
        private bool SaveToBinary(string savePath, byte[] encryptionKey)
        {
            string tempPath = savePath + ".tmp";
            string backupPath = savePath + BackupExtension;
            try
            {
                // Write data to temp file
                using (var tempStream = File.Create(tempPath))
                {
                    if(!SaveToBinary(tempStream, encryptionKey))
                        throw new IOException();
                }

                // Backup current file
                if (File.Exists(savePath))
                {
                    // File.Move fails when the target exists, so an older backup is deleted first.
                    if (File.Exists(backupPath))
                        File.Delete(backupPath);

                    File.Move(savePath, backupPath);
                }

                // Replace save file with temp one
                File.Move(tempPath, savePath);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("Error writing savegame: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Layout: bytes 0–3 tag, 4–7 CRC, 8 encryption flag (0 or 1), then the payload. The stream
        /// must be seekable, because the CRC is only known after the payload and is written back at
        /// offset 4.
        /// </summary>
        private bool SaveToBinary(Stream stream, byte[] encryptionKey)
        {
            // Write file identifier
            stream.Write(BinaryTag, 0, BinaryTag.Length);

            // Dummy write crc to reserve space
            byte[] crc_buffer = new byte[4];
            // Placeholder bytes keep the payload starting at offset 9; they are overwritten once
            // the CRC is known.
            stream.Write(crc_buffer, 0, crc_buffer.Length);

            // Write encryption flag 
            stream.WriteByte((byte)(encryptionKey == null ? 0 : 1));

            // SaveStream's Dispose leaves the wrapped stream open, so the file is still usable for
            // the seek after this block even though disposing the writer disposes saveStream.
            using (var saveStream = new SaveStream(stream, encryptionKey))
            using (var writer = new BinaryWriter(saveStream))
            {
                WriteBinary(writer);

                // Compute crc and encrypt it
                uint imask = encryptionKey == null ? 0 : BitConverter.ToUInt32(encryptionKey, 0);
                // The CRC covers the payload as stored, after encryption, and is XORed with the
                // first four key bytes read as a uint; with no key the mask is 0. For example a
                // CRC of 0x12345678 with a mask of 0x000000FF is stored as 0x12345687.
                crc_buffer = BitConverter.GetBytes(saveStream.Crc ^ imask);
            }

            // Write crc
            stream.Seek(BinaryTag.Length, System.IO.SeekOrigin.Begin);
            stream.Write(crc_buffer, 0, crc_buffer.Length);

            // Failures surface as exceptions, which the path overload catches and turns into
            // false.
            return true;
        }
        #endregion

        #endregion

        #region Load Methods

        /// <summary>
        /// With no key, an encrypted save loads as null once its backup has also been tried.
        /// </summary>
        public static SaveDocument Load(string savePath)
        {
            return Load(savePath, null);
        }

        /// <summary>
        /// Gets the creation date of a save in UTC time.
        /// </summary>
        public static System.DateTime GetCreationDateUtc(string savePath, System.DateTime defaultDate = new System.DateTime())
        {
            // Looks only at the ".bin" file, not its backup; a missing file gives defaultDate,
            // which is the default DateTime unless one is passed.
            return File.Exists(savePath + ".bin") ? File.GetCreationTimeUtc(savePath + ".bin") : defaultDate;
        }

        public static SaveDocument Load(string savePath, byte[] encryptionKey)
        {
            return LoadFromBinary(savePath + ".bin", encryptionKey);
        }

        #region Binary Load

        /// <summary>
        /// For "save.bin": a missing file, a file rejected by the stream overload (bad tag, CRC, or
        /// missing key), or a read that throws all lead to trying "save.bin.bkp". A path already
        /// ending in ".bkp" has no further fallback: if it is missing, File.OpenRead throws, which
        /// is logged and gives null.
        /// </summary>
        private static SaveDocument LoadFromBinary(string savePath, byte[] encryptionKey)
        {
            bool isBackup = Path.GetExtension(savePath) == BackupExtension;

            // Not exists and is actual savedata? lets try to load the backup
            if(!File.Exists(savePath) && !isBackup)
                return LoadFromBinary(savePath + BackupExtension, encryptionKey);

            try
            {
                using (var stream = File.OpenRead(savePath))
                {
                    var result = LoadFromBinary(stream, encryptionKey);

                    // Try load the backup
                    if(result == null && !isBackup)
                    {
                        // The backup is opened while this stream is still open; they are separate
                        // files.
                        result = LoadFromBinary(savePath + BackupExtension, encryptionKey);
                    }

                    return result;
                }
            }
            catch(Exception e)
            {
                Debug.LogError("Error reading savegame: " + e.Message);
                return isBackup ? null : LoadFromBinary(savePath + BackupExtension, encryptionKey);
            }
        }

        /// <summary>
        /// Returns null for a wrong tag, an encrypted file with no key, or a CRC mismatch; only
        /// after these checks is the payload parsed, and errors while parsing reach the caller as
        /// exceptions.
        /// </summary>
        private static SaveDocument LoadFromBinary(Stream stream, byte[] encryptionKey)
        {
            SaveDocument doc = new SaveDocument();

            // Read file identifier
            byte[] idTag = new byte[BinaryTag.Length];
            stream.Read(idTag, 0, idTag.Length);

            if (!idTag.SequenceEqual(BinaryTag))
                return null;

            // Read crc
            byte[] crcBytes = new byte[4];
            stream.Read(crcBytes, 0, 4);

            // Check encrypted flag
            bool encrypted;
            // Any flag byte other than 1, including -1 at end of stream, counts as unencrypted.
            if ((encrypted = (stream.ReadByte() == 1)) && encryptionKey == null)
                return null;

            // Discard encryption key if not encrypted
            if (!encrypted)
                encryptionKey = null;

            // Compute crc
            uint imask = encryptionKey == null ? 0 : BitConverter.ToUInt32(encryptionKey, 0);
            // Removing the mask applied on save leaves the CRC of all bytes after the flag.
            var crc = BitConverter.ToUInt32(crcBytes, 0) ^ imask;
            // GetCrc reads from offset 9 to the end and then restores the position, so the payload
            // is read afterwards from its start.
            if (crc != SaveStream.GetCrc(stream))
                return null;

            // The keystream starts fresh here as it did on save, so the payload decrypts byte for
            // byte in the same order.
            using (var saveStream = new SaveStream(stream, encryptionKey))
            using (var reader = new BinaryReader(saveStream))
            {
                doc.ReadBinary(reader);
            }
            return doc;
        }

        #endregion

        #endregion

        #region Raw bytes

        /// <summary>
        /// Only the version and root are written, with no tag, CRC or encryption, so these bytes
        /// are for FromRawBytes, not Load.
        /// </summary>
        public byte[] ToRawBytes()
        {
            using (var memoryStream = new MemoryStream())
            using (var writer = new BinaryWriter(memoryStream))
            {
                WriteBinary(writer);
                return memoryStream.ToArray();
            }
        }
        public static SaveDocument FromRawBytes(byte[] data)
        {
            // Null or empty input yields an empty document with UndefinedVersion rather than an
            // error.
            if (data == null || data.Length == 0)
                return new SaveDocument();

            SaveDocument doc;
            using (var dataStream = new MemoryStream(data))
            using (var reader = new BinaryReader(dataStream))
            {
                doc = new SaveDocument();
                doc.ReadBinary(reader);
            }
            return doc;
        }
        #endregion
    }
}
