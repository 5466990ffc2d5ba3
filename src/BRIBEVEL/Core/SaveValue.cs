/*
 * Defines the tree of save values and its binary encoding. SaveObject and SaveArray hold other
 * values and write each one as a type byte followed by its own data, recursing depth first.
 * SaveObject also writes keys, which pass through a KeyStore so that a repeated key is stored as a
 * short reference. Writing and reading must each use a fresh KeyStore and meet keys in the same
 * order for references to resolve. SaveStream wraps the underlying stream to encrypt or decrypt
 * with a key and keep a CRC of the bytes as stored, and SaveUtils maps common Unity and .NET types
 * onto arrays, strings and numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace BRIBEVEL.Core
{
    #region Key Store Class
    /// <summary>
    /// Stores a collection of string values that identifies a save variable
    /// and only store it once.
    /// This helps saving space as keys are stored several times within a save file.
    /// </summary>
    public class KeyStore
    {
        /// <summary>
        /// Keys in first-seen order; a key's index here is the number written in its "$n"
        /// reference.
        /// </summary>
        private List<string> _keys = new List<string>();
        public KeyStore()
        {
        }

        /// <summary>
        /// Returns the key itself the first time and "$index" afterwards. Example: adding "hp",
        /// "hp", "mp" returns "hp", "$0", "mp".
        /// </summary>
        public string Add(string key)
        {
            int index = _keys.IndexOf(key);
            if (index != -1)
                return "$" + index;

            _keys.Add(key);
            return key;
        }

        /// <summary>
        /// Mirror of Add for reading: "$n" resolves to the n-th key seen, and any other key is
        /// recorded on first appearance so indices line up with the writer's. Reading "hp", "$0",
        /// "mp" yields "hp", "hp", "mp".
        /// </summary>
        public string Get(string key)
        {
            int index = -1;
            // A reference beyond the recorded keys throws ArgumentOutOfRangeException from the
            // list.
            if (key.StartsWith("$") && int.TryParse(key.Substring(1), out index) && index != -1)
                return _keys[index];

            index = _keys.IndexOf(key);
            if (index == -1)
                _keys.Add(key);

            return key;
        }
    }

    #endregion
    #region SaveValueClasses
    /// <summary>
    /// Leaf value written as a single byte; like the other leaf types it ignores the KeyStore.
    /// </summary>
    public class SaveBool : SaveValue, IBinarizable
    {
        public SaveBool()
        { }

        public SaveBool(bool val)
        {
            this.Value = val;
        }
        public bool Value { get; set; }
        public override SaveValueType GetSaveValueType()
        {
            return SaveValueType.Bool;
        }

        public static implicit operator SaveBool(bool val)
        {
            return new SaveBool(val);
        }
        /// <summary>
        /// A null SaveBool throws NullReferenceException here.
        /// </summary>
        public static implicit operator bool(SaveBool val)
        {
            return val.Value;
        }

        public void WriteBinary(BinaryWriter writer, KeyStore keyStore)
        {
            writer.Write(this.Value);
        }

        public void ReadBinary(BinaryReader reader, KeyStore keyStore)
        {
            this.Value = reader.ReadBoolean();
        }
    }

    public class SaveString : SaveValue, IBinarizable
    {
        public SaveString()
        {
            this.Value = string.Empty;
        }
        public SaveString(string val)
        {
            this.Value = val;
        }
        public string Value { get; set; }
        public override SaveValueType GetSaveValueType()
        {
            return SaveValueType.String;
        }

        public static implicit operator SaveString(string val)
        {
            return new SaveString(val);
        }
        public static implicit operator string(SaveString val)
        {
            return val.Value;
        }

        public void WriteBinary(BinaryWriter writer, KeyStore keyStore)
        {
            // Null is written as an empty string, so it reads back as "" rather than null;
            // BinaryWriter prefixes the UTF-8 bytes with their length.
            writer.Write(this.Value == null ? string.Empty : this.Value);
        }

        public void ReadBinary(BinaryReader reader, KeyStore keyStore)
        {
            this.Value = reader.ReadString();
        }
    }

    /// <summary>
    /// Keyed container; keys are unique, and assigning to an existing key replaces its value.
    /// </summary>
    public class SaveObject : SaveValue, IEnumerable<KeyValuePair<string, SaveValue>>, IBinarizable
    {
        private Dictionary<string, SaveValue> _items;
        public SaveObject()
        {
            _items = new Dictionary<string, SaveValue>();
        }

        /// <summary>
        /// Encodes only the object, without the document header, CRC or encryption.
        /// </summary>
        public string ToBase64String()
        {
            string result;
            MemoryStream stream = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                WriteBinary(writer, new KeyStore());
                stream.Flush();
                result = Convert.ToBase64String(stream.GetBuffer());
            }
            return result;
        }

        public static SaveObject FromBase64String(string base64String)
        {
            // Null or empty text gives null rather than an empty object.
            if (string.IsNullOrEmpty(base64String))
                return null;

            SaveObject result = new SaveObject();
            MemoryStream stream = new MemoryStream(Convert.FromBase64String(base64String));
            using (BinaryReader reader = new BinaryReader(stream))
                result.ReadBinary(reader, new KeyStore());

            return result;
        }

        public override SaveValueType GetSaveValueType()
        {
            return SaveValueType.Object;
        }

        // Accessors and modifiers
        public SaveValue this[Enum e]
        {
            // Keys by the enum member's name, so renaming a member changes which stored key it
            // finds.
            get { return this[e.ToString()]; }
            set { this[e.ToString()] = value; }
        }
        public SaveValue this[Enum e, string comment]
        {
            set { this[e.ToString(), comment] = value; }
        }

        public SaveValue this[string key]
        {
            get
            {
                SaveValue result;
                if (_items.TryGetValue(key, out result))
                    return result;

                // A missing key gives null rather than throwing; Get lets the caller choose
                // another default.
                return null;
            }
            set { _items[key] = value; }
        }
        /// <summary>
        /// The comment argument is not stored; only the value is kept.
        /// </summary>
        public SaveValue this[string key, string comment]
        {
            set { _items[key] = value; }
        }

        public SaveValue Get(string key, SaveValue defaultValue)
        {
            SaveValue result;
            if (_items.TryGetValue(key, out result))
                return result;
            else
                return defaultValue;
        }

        public SaveValue Get(Enum e, SaveValue defaultValue)
        {
            return Get(e.ToString(), defaultValue);
        }

        public bool Has(Enum e)
        {
            return Has(e.ToString());
        }
        public bool Has( string key)
        {
            return _items.ContainsKey(key);
        }

        public IEnumerator<KeyValuePair<string, SaveValue>> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Each item is written as key, type byte, then value. The key goes through keyStore.Add
        /// before its value, so nested keys are registered in the same depth-first order ReadBinary
        /// replays; a null keyStore writes keys in full.
        /// </summary>
        public void WriteBinary(BinaryWriter writer, KeyStore keyStore)
        {
            // Count of the items written: a null or non-binarizable value is left out
            writer.Write(_items.Values.OfType<IBinarizable>().Count());

            // Items
            foreach (var pair in _items)
            {
                IBinarizable b = pair.Value as IBinarizable;
                if (b != null)
                {
                    writer.Write(keyStore == null ? pair.Key : keyStore.Add(pair.Key));
                    writer.Write((byte)pair.Value.GetSaveValueType());
                    b.WriteBinary(writer, keyStore);
                }
            }
        }

        /// <summary>
        /// Reads the stored count of items, resolving each key before reading its value to mirror
        /// WriteBinary; a key that appears twice keeps its later value.
        /// </summary>
        public void ReadBinary(BinaryReader reader, KeyStore keyStore)
        {
            // Count
            var len = reader.ReadInt32();

            // Items
            for (int i = 0; i < len; ++i)
            {
                var key = reader.ReadString();
                if (keyStore != null)
                    key = keyStore.Get(key);

                var valueType = reader.ReadByte();

                // An unknown type byte gives null, and no item is stored for it.
                var value = SaveValue.Instantiate(valueType);
                IBinarizable b = value as IBinarizable;
                if (b != null)
                {
                    b.ReadBinary(reader, keyStore);
                    _items[key] = value;
                }
            }
        }
    }

    /// <summary>
    /// Ordered list; items keep insertion order, which writing and reading preserve.
    /// </summary>
    public class SaveArray : SaveValue, IEnumerable<SaveValue>, IBinarizable
    {
        private List<SaveValue> _items;
        public SaveArray()
        {
            _items = new List<SaveValue>();
        }

        public override SaveValueType GetSaveValueType()
        {
            return SaveValueType.Array;
        }

        public void Add(SaveValue val)
        {
            _items.Add(val);
        }
        /// <summary>
        /// The label is discarded; it only names the item at call sites such as SaveUtils.
        /// </summary>
        public void Add(SaveValue val, string comment)
        {
            _items.Add(val);
        }
        public SaveValue this[int index]
        {
            // Throws ArgumentOutOfRangeException outside 0 to Count - 1.
            get { return _items[index]; }
        }

        public int Count
        {
            get { return _items.Count; }
        }
        public IEnumerator<SaveValue> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Items carry only a type byte and value, no key; the KeyStore is passed on for objects
        /// nested inside.
        /// </summary>
        public void WriteBinary(BinaryWriter writer, KeyStore keyStore)
        {
            // Count of the items written: a null or non-binarizable value is left out
            writer.Write(_items.OfType<IBinarizable>().Count());

            // Items
            foreach (var item in _items)
            {
                IBinarizable b = item as IBinarizable;
                if (b != null)
                {
                    writer.Write((byte)item.GetSaveValueType());
                    b.WriteBinary(writer, keyStore);
                }
            }
        }

        public void ReadBinary(BinaryReader reader, KeyStore keyStore)
        {
            // Count
            var len = reader.ReadInt32();

            // Items
            for (int i = 0; i < len; ++i)
            {
                // Values are appended in stored order, so indices match those at write time.
                var valueType = reader.ReadByte();
                var value = SaveValue.Instantiate(valueType);
                IBinarizable b = value as IBinarizable;
                if (b != null)
                {
                    b.ReadBinary(reader, keyStore);
                    _items.Add(value);
                }
            }
        }
    }

    #endregion
    #region Stream Class
    /// <summary>
    /// A stream that calculates a CRC checksum of the data that has passed through it.
    /// </summary>
    /// <remarks>
    /// This class uses a familiar CRC algorithm originally developed for the ZIP format
    /// to calculate the CRC.
    /// </remarks>
    public class SaveStream : Stream
    {
        #region Crc32 Class
        /// <summary>
        /// A utility class that calculates the CRC checksum for bytes processed.
        /// </summary>
        public class Crc32
        {
            #region Private Members
            /// <summary>
            /// Lookup table shared by all instances: entry i is the CRC remainder for byte value i,
            /// built once by the static constructor.
            /// </summary>
            private static uint[] _table;
            #endregion

            #region Public Methods

            /// <summary>
            /// The default CRC seed.
            /// </summary>
            public const uint DefaultSeed = 0xFFFFFFFF;

            static Crc32()
            {
                // Bit-reversed generator polynomial; the loop shifts right, so the low bit is the
                // next bit processed.
                uint poly = 0xedb88320;
                _table = new uint[256];
                uint temp = 0;
                for (uint i = 0; i < _table.Length; ++i)
                {
                    temp = i;
                    // Processes the eight bits of i one at a time: shift right, and XOR in the
                    // polynomial when the dropped bit was 1.
                    for (int j = 8; j > 0; --j)
                    {
                        if ((temp & 1) == 1)
                        {
                            temp = (temp >> 1) ^ poly;
                        }
                        else
                        {
                            temp >>= 1;
                        }
                    }
                    _table[i] = temp;
                }
            }

            /// <summary>
            /// Gets the CRC value for the accumulated bytes.
            /// </summary>
            /// <returns>The current CRC value.</returns>
            public uint Value { get { return _value; } }
            /// <summary>
            /// Holds the finished CRC between calls; it starts at 0, so the first Add complements
            /// it to the seed.
            /// </summary>
            private uint _value;

            /// <summary>
            /// Continously add new bytes to the current CRC, starting from the seed specified at
            /// construction time.
            /// </summary>
            /// <param name="buffer">An array of bytes.</param>
            /// <param name="offset">The index of the first byte to add.</param>
            /// <param name="count">The number of bytes to add.</param>
            public void Add(byte[] buffer, int offset, int count)
            {
                // Complementing before and after each call lets the CRC continue across Add calls,
                // since the finished value of one call is turned back into the running register
                // for the next. With count 0 the two complements cancel, and with no bytes ever
                // added Value stays 0.
                _value = _value ^ DefaultSeed; // Modify the value for the calculation (i.e. bitwise complement)
                while (--count >= 0)
                    _value = _table[(_value ^ buffer[offset++]) & 0xFF] ^ (_value >> 8);
                _value = _value ^ DefaultSeed;   // Modify the value back
            }

            #endregion

            public Crc32()
            {
            }
        }
        #endregion

        #region Rc4 Class
        public class Rc4
        {
            /// <summary>
            /// Cipher state: permutation _S and indices _x and _y; the keystream advances with
            /// every processed byte, so one instance must see the data in file order.
            /// </summary>
            private byte[] _S;
            private int _x;
            private int _y;

            public Rc4(byte[] key)
            {
                SetKey(key);
            }

            /// <summary>
            /// RC4 key schedule: fill _S with 0 to 255, then swap each entry with one chosen by a
            /// running sum of entries and key bytes, cycling the key with i % keyLength. An empty
            /// key throws DivideByZeroException, and Reset restarts the keystream from its first
            /// byte.
            /// </summary>
            public void SetKey(byte[] key)
            {
                // if we don't initialize the state array, we can do it only once
                int keyLength = key.Length;
                if (_S == null)
                    _S = new byte[256];
                int i;
                for (i = 0; i < 256; i++)
                    _S[i] = (byte)i;

                int nTemp = 0;
                for (i = 0; i < 256; i++)
                {
                    nTemp = (nTemp + key[i % keyLength] + _S[i]) & 0xff;
                    byte bTmp = _S[i];
                    _S[i] = _S[nTemp];
                    _S[nTemp] = bTmp;
                }
                Reset();
            }

            public void Reset()
            {
                _y = _x = 0;
            }
            /// <summary>
            /// Advances the state and returns the next keystream byte.
            /// </summary>
            private byte GetNextMask()
            {
                byte bTemp;
                _x = (_x + 1) & 0xff;
                _y = (_y + _S[_x]) & 0xff;
                bTemp = _S[_x];
                _S[_x] = _S[_y];
                _S[_y] = bTemp;
                return _S[(_S[_x] + _S[_y]) & 0xff];
            }

            /// <summary>
            /// XORs with the keystream, so the same call both encrypts and decrypts.
            /// </summary>
            public void ProcessInPlace(byte[] buffer, int offset, int count)
            {
                while (--count >= 0)
                    buffer[offset++] ^= GetNextMask();
            }
        }
        #endregion

        #region Private Members
        private Stream _decoratedStream;
        private Crc32 _crc32;
        private Rc4 _rc4;
        public SaveStream(Stream decoratedStream)
        {
            _decoratedStream = decoratedStream;
            _crc32 = new Crc32();
        }
        /// <summary>
        /// A null key leaves _rc4 null, so bytes pass through unchanged and only the CRC is kept.
        /// </summary>
        public SaveStream(Stream decoratedStream, byte[] key)
        {
            _decoratedStream = decoratedStream;
            _crc32 = new Crc32();
            if (key != null)
                _rc4 = new Rc4(key);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the value of the calculated CRC.
        /// </summary>
        /// <returns>The calculated 32-bit CRC.</returns>
        public uint Crc { get { return _crc32.Value; } }

        public override bool CanRead
        {
            get { return _decoratedStream.CanRead; }
        }

        public override bool CanSeek
        {
            get { return _decoratedStream.CanSeek; }
        }

        public override bool CanWrite
        {
            get { return _decoratedStream.CanWrite; }
        }

        public override long Length
        {
            get { return _decoratedStream.Length; }
        }

        /// <summary>
        /// Position and Seek move only the wrapped stream; CRC and keystream keep their state, so
        /// data must flow front to back.
        /// </summary>
        public override long Position
        {
            get
            {
                return _decoratedStream.Position;
            }
            set
            {
                _decoratedStream.Position = value;
            }
        }

        /// <summary>
        /// The CRC is taken before decryption, over the bytes as stored, which matches Write; the
        /// buffer is then decrypted in place, covering only the count actually read.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            int length = _decoratedStream.Read(buffer, offset, count);
            _crc32.Add(buffer, offset, length);
            if (_rc4 != null)
                _rc4.ProcessInPlace(buffer, offset, length);
            return length;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (_rc4 != null)
            {
                // Encrypts a copy, so the caller's buffer is left as it was.
                buffer = (byte[])buffer.Clone();
                _rc4.ProcessInPlace(buffer, offset, count);
            }
            // The CRC is taken over the encrypted bytes, matching what Read sees before it
            // decrypts.
            _crc32.Add(buffer, offset, count);
            _decoratedStream.Write(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return _decoratedStream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            _decoratedStream.SetLength(value);
        }

        public override void Flush()
        {
            _decoratedStream.Flush();
        }

        /// <summary>
        /// Only the base Stream dispose runs, so the wrapped stream stays open; SaveDocument relies
        /// on this to seek back and write the CRC.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion

        #region Public Static Utilities
        /// <summary>
        /// CRC of everything from the current position to the end, read in 512-byte chunks until a
        /// shorter chunk ends the loop; for example 1300 remaining bytes are read as 512, 512 and
        /// 276. The position is restored, so the stream must be seekable.
        /// </summary>
        public static uint GetCrc(Stream stream)
        {
            long previousPosition = stream.Position;
            byte[] buffer = new byte[512];
            Crc32 crc = new Crc32();
            int bytes_read = 0;
            do
            {
                bytes_read = stream.Read(buffer, 0, buffer.Length);
                crc.Add(buffer, 0, bytes_read);
            }
            while (bytes_read == buffer.Length);
            stream.Position = previousPosition;
            return crc.Value;
        }

        /// <summary>
        /// Gets the crc of any given string.
        /// </summary>
        public static uint GetCrc(string str)
        {
            // Null or empty gives 0, the same value an empty stream produces.
            if (string.IsNullOrEmpty(str))
                return 0;

            // ASCII encoding turns each non-ASCII character into '?', so such strings can share a
            // CRC.
            var bytes = System.Text.Encoding.ASCII.GetBytes(str);
            MemoryStream ms = new MemoryStream(bytes);
            return GetCrc(ms);
        }
        #endregion
    }
    #endregion
    #region Utils
    public static class SaveUtils
    {
        /// <summary>
        /// Stores x, y and z in that order as non-integer numbers; the labels are not kept.
        /// </summary>
        public static SaveArray SaveVector3(Vector3 vector)
        {
            SaveArray result = new SaveArray();
            result.Add(vector.x, "X");
            result.Add(vector.y, "Y");
            result.Add(vector.z, "Z");
            return result;
        }
        /// <summary>
        /// Anything other than an array gives Vector3.zero; an array with fewer than three items
        /// throws.
        /// </summary>
        public static Vector3 LoadVector3(SaveValue saveValue)
        {
            SaveArray arr = saveValue as SaveArray;
            if (arr == null)
                return Vector3.zero;

            return new Vector3((float)arr[0], (float)arr[1], (float)arr[2]);
        }

        /// <summary>
        /// Stores the member's name, so LoadEnum needs that name to still exist in the enum.
        /// </summary>
        public static SaveString SaveEnum<T>(T enumValue)
        {
            return new SaveString(enumValue.ToString());
        }
        /// <summary>
        /// A value that is not a string gives default(T); a name T lacks makes Enum.Parse throw.
        /// </summary>
        public static T LoadEnum<T>(SaveValue saveValue)
        {
            SaveString str = saveValue as SaveString;
            if (str == null)
                return default(T);
            return (T)Enum.Parse(typeof(T), str);
        }

        /// <summary>
        /// Saves a date. The date must be in UTC time.
        /// </summary>
        public static SaveArray SaveDateTime(System.DateTime dateTime) 
        {
            // Local or unspecified times are rejected, because LoadDateTime always marks the
            // values it rebuilds as UTC.
            if (dateTime.Kind != DateTimeKind.Utc)
                throw new InvalidTimeZoneException("DateTime should be UTC");
            // Seven integers from year to millisecond, in that order; ticks below a millisecond
            // are dropped.
            SaveArray dateArray = new SaveArray();
            dateArray.Add(dateTime.Year, "Year");
            dateArray.Add(dateTime.Month, "Month");
            dateArray.Add(dateTime.Day, "Day");
            dateArray.Add(dateTime.Hour, "Hour");
            dateArray.Add(dateTime.Minute, "Minute");
            dateArray.Add(dateTime.Second, "Second");
            dateArray.Add(dateTime.Millisecond, "Millisecond");
            return dateArray;
        }
        /// <summary>
        /// Also accepts a single number as a tick count; any other value, including null, gives
        /// defaultDate.
        /// </summary>
        public static System.DateTime LoadDateTime(SaveValue saveValue, System.DateTime defaultDate = new DateTime())
        {
            if (saveValue is SaveNumber)
                return new System.DateTime((long)saveValue, DateTimeKind.Utc);
            else if (saveValue is SaveArray)
            {
                SaveArray dateArray = saveValue as SaveArray;
                return new System.DateTime((int)dateArray[0], (int)dateArray[1], (int)dateArray[2], (int)dateArray[3], (int)dateArray[4], (int)dateArray[5], (int)dateArray[6], DateTimeKind.Utc);
            }
            return defaultDate; 
        }

        /// <summary>
        /// Stores each component separately: 1 day 2 hours is stored as 1, 2, 0, 0, 0; ticks below
        /// a millisecond are dropped.
        /// </summary>
        public static SaveValue SaveTimeSpan(System.TimeSpan timeSpan)
        {
            SaveArray array = new SaveArray();
            array.Add(timeSpan.Days, "Days");
            array.Add(timeSpan.Hours, "Hours");
            array.Add(timeSpan.Minutes, "Minutes");
            array.Add(timeSpan.Seconds, "Seconds");
            array.Add(timeSpan.Milliseconds, "Milliseconds");
            return array;
        }
        /// <summary>
        /// A number is read as ticks and an array as days to milliseconds; anything else gives
        /// TimeSpan.Zero.
        /// </summary>
        public static System.TimeSpan LoadTimeSpan(SaveValue saveValue) 
        {
            if (saveValue is SaveNumber)
                return new System.TimeSpan((long)saveValue);
            else if (saveValue is SaveArray)
            {
                SaveArray arr = saveValue as SaveArray;
                return new System.TimeSpan((int)arr[0], (int)arr[1], (int)arr[2], (int)arr[3], (int)arr[4]);
            }
            return System.TimeSpan.Zero;
        }
    }
    #endregion
    #region Value Base Classes
    /// <summary>
    /// Values 0 to 4 are written as each item's type byte, so reordering or inserting members
    /// changes how existing data is read.
    /// </summary>
    public enum SaveValueType : byte
    {
        Bool,
        String,
        Object,
        Array,
        Number
    }

    /// <summary>
    /// Implemented by every concrete value type here; containers pass the KeyStore down so nested
    /// keys share one store.
    /// </summary>
    public interface IBinarizable
    {
        void WriteBinary(BinaryWriter writer, KeyStore keyStore);
        void ReadBinary(BinaryReader reader, KeyStore keyStore);
    }

    public abstract class SaveValue
    {
        public abstract SaveValueType GetSaveValueType();

        /// <summary>
        /// Creates an empty value of the given <see cref="SaveValueType"/>; null for an unknown type.
        /// </summary>
        public static SaveValue Instantiate(byte type)
        {
            switch ((SaveValueType)type)
            {
                case SaveValueType.Bool: return new SaveBool();
                case SaveValueType.String: return new SaveString();
                case SaveValueType.Object: return new SaveObject();
                case SaveValueType.Array: return new SaveArray();
                case SaveValueType.Number: return new SaveNumber();
                default: return null;
            }
        }

        /// <summary>
        /// int and long become integer numbers, float and double non-integer ones.
        /// </summary>
        public static implicit operator SaveValue(int val)
        {
            return new SaveNumber(val);
        }
        public static implicit operator SaveValue(float val)
        {
            return new SaveNumber(val);
        }
        public static implicit operator SaveValue(long val)
        {
            return new SaveNumber(val);
        }
        public static implicit operator SaveValue(double val)
        {
            return new SaveNumber(val);
        }

        /// <summary>
        /// Casts through long, so a non-integer number is truncated toward zero (2.9 gives 2) and a
        /// long outside int range wraps; a value that is not a SaveNumber throws
        /// InvalidCastException.
        /// </summary>
        public static explicit operator int(SaveValue val)
        {
            return (int)((SaveNumber)val).LongValue;
        }
        public static explicit operator float(SaveValue val)
        {
            return (float)((SaveNumber)val).DoubleValue;
        }
        public static explicit operator long(SaveValue val)
        {
            return ((SaveNumber)val).LongValue;
        }
    }

    /// <summary>
    /// A number that keeps an integer exactly (for example DateTime ticks) or a floating point value.
    /// </summary>
    public class SaveNumber : SaveValue, IBinarizable
    {
        /// <summary>
        /// Selects which of _long and _double holds the value and which one is written.
        /// </summary>
        private bool _isInteger;
        private long _long;
        private double _double;

        /// <summary>
        /// Defaults to integer 0; ReadBinary then sets the kind from the stored flag.
        /// </summary>
        public SaveNumber()
        {
            _isInteger = true;
        }
        public SaveNumber(long val)
        {
            _isInteger = true;
            _long = val;
        }
        public SaveNumber(double val)
        {
            _double = val;
        }

        internal long LongValue
        {
            get { return _isInteger ? _long : (long)_double; }
        }
        internal double DoubleValue
        {
            get { return _isInteger ? _long : _double; }
        }

        public override SaveValueType GetSaveValueType()
        {
            return SaveValueType.Number;
        }

        /// <summary>
        /// One flag byte followed by eight bytes of either a long or a double, so a number takes
        /// nine bytes after its type byte.
        /// </summary>
        public void WriteBinary(BinaryWriter writer, KeyStore keyStore)
        {
            writer.Write(_isInteger);
            if (_isInteger)
                writer.Write(_long);
            else
                writer.Write(_double);
        }

        public void ReadBinary(BinaryReader reader, KeyStore keyStore)
        {
            _isInteger = reader.ReadBoolean();
            if (_isInteger)
                _long = reader.ReadInt64();
            else
                _double = reader.ReadDouble();
        }
    }
    #endregion
}
