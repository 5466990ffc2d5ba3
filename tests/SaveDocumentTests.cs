/*
 * Tests SaveDocument and its value types. Sample builds one tree of strings, bools, vectors,
 * enums, times and arrays under a version number, and AssertSample reads it back. The tests save
 * to a fresh path, plain or with a key, and load it back. They also check the backup fallback,
 * loading with a wrong key, the asset and Base64 forms, and SaveUtils defaults.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BRIBEVEL.Core;
using UnityEngine;
using Xunit;

public class SaveDocumentTests
{
    private enum Slot { Main, Side }

    private static readonly byte[] Key = { 11, 22, 33, 44, 55, 66, 77, 88 };
    private static readonly DateTime Saved = new DateTime(2024, 2, 29, 23, 59, 58, 125, DateTimeKind.Utc);

    private static string NewPath()
    {
        return Path.Combine(Application.persistentDataPath, "save" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>
    /// Covers a field keyed by an enum value, a null array entry, and a null field placed before
    /// another field.
    /// </summary>
    private static SaveDocument Sample(int version)
    {
        var hero = new SaveObject();
        hero["name"] = new SaveString("Ana");
        hero["alive"] = new SaveBool(true);
        hero["at"] = SaveUtils.SaveVector3(new Vector3(1.5f, -2f, 3.25f));
        hero[Slot.Side] = SaveUtils.SaveEnum(Slot.Side);
        var root = new SaveObject();
        root["hero"] = hero;
        root["name"] = new SaveString("slot1");
        root["saved"] = SaveUtils.SaveDateTime(Saved);
        // A raw long of ticks is stored, and LoadDateTime is expected to read it as a time one
        // tick after Saved.
        root["ticks"] = Saved.Ticks + 1;
        root["played"] = SaveUtils.SaveTimeSpan(new TimeSpan(1, 2, 3, 4, 5));
        var scores = new SaveArray();
        // This null entry and the null field below are dropped on load, so scores reads back with
        // just 7.
        scores.Add(null);
        scores.Add(7);
        root["scores"] = scores;
        root["none"] = null;
        root["after"] = new SaveBool(true);
        return new SaveDocument(version, root);
    }

    private static void AssertSample(SaveDocument doc, int version)
    {
        var root = doc.Root;
        var hero = (SaveObject)root["hero"];
        Assert.Equal(version, doc.Version);
        Assert.Equal("Ana", ((SaveString)hero["name"]).Value);
        Assert.True(((SaveBool)hero["alive"]).Value);
        Assert.True(SaveUtils.LoadVector3(hero["at"]) == new Vector3(1.5f, -2f, 3.25f));
        Assert.Equal(Slot.Side, SaveUtils.LoadEnum<Slot>(hero[Slot.Side]));
        Assert.Equal("slot1", ((SaveString)root["name"]).Value);
        var saved = SaveUtils.LoadDateTime(root["saved"]);
        Assert.Equal(Saved, saved);
        Assert.Equal(DateTimeKind.Utc, saved.Kind);
        Assert.Equal(Saved.AddTicks(1), SaveUtils.LoadDateTime(root["ticks"]));
        Assert.Equal(new TimeSpan(1, 2, 3, 4, 5), SaveUtils.LoadTimeSpan(root["played"]));
        // A null value is left out; what follows it still loads.
        Assert.Equal(7, (int)((SaveArray)root["scores"]).Single());
        Assert.False(root.Has("none"));
        Assert.True(((SaveBool)root["after"]).Value);
    }

    [Fact]
    public void SavesAndLoadsPlainAndWithKey()
    {
        foreach (var key in new[] { null, Key })
        {
            var path = NewPath();
            Assert.True(Sample(3).Save(path, key));
            // Save writes path + ".bin". Without a key the name "slot1" appears in the bytes, and
            // with a key it does not.
            Assert.Equal(key == null, Encoding.Latin1.GetString(File.ReadAllBytes(path + ".bin")).Contains("slot1"));
            AssertSample(SaveDocument.Load(path, key), 3);
        }
    }

    [Fact]
    public void DamagedOrMissingFileFallsBackToBackup()
    {
        Host.Boot();
        var path = NewPath();
        Assert.Null(SaveDocument.Load(path, Key));
        Sample(1).Save(path, Key);
        // The second save leaves the first one as the backup that Load falls back to.
        Sample(2).Save(path, Key);
        var bytes = File.ReadAllBytes(path + ".bin");
        // Flipping the last byte damages the main file, so Load returns the version 1 backup
        // instead of version 2.
        bytes[bytes.Length - 1] ^= 0x5A;
        File.WriteAllBytes(path + ".bin", bytes);
        AssertSample(SaveDocument.Load(path, Key), 1);
        // With the main file gone, Load still falls back to the backup.
        File.Delete(path + ".bin");
        AssertSample(SaveDocument.Load(path, Key), 1);
    }

    [Fact]
    public void WrongOrMissingKeyLoadsNothing()
    {
        var path = NewPath();
        Sample(1).Save(path, Key);
        Assert.Null(SaveDocument.Load(path));
        // A document saved with a key returns null when loaded with no key or with a different
        // key.
        Assert.Null(SaveDocument.Load(path, new byte[] { 9, 9, 9, 9, 9, 9 }));
    }

    [Fact]
    public void RawBytesAndBase64KeepTheValues()
    {
        var asset = ScriptableObject.CreateInstance<SaveDocumentAsset>();
        Assert.Empty(asset.Document.Root);
        asset.Document = Sample(4);
        AssertSample(asset.Document, 4);
        // Converting the root to Base64 and back keeps every value. An empty string gives null.
        AssertSample(new SaveDocument(4, SaveObject.FromBase64String(Sample(4).Root.ToBase64String())), 4);
        Assert.Null(SaveObject.FromBase64String(""));
    }

    [Fact]
    public void SaveUtilsRejectLocalTimeAndDefaultMissingValues()
    {
        // Local times are refused with InvalidTimeZoneException. Missing or mismatched values load
        // as zero, the first enum member, or the given default.
        Assert.Throws<InvalidTimeZoneException>(() => SaveUtils.SaveDateTime(DateTime.Now));
        Assert.True(SaveUtils.LoadVector3(null) == Vector3.zero);
        Assert.Equal(Slot.Main, SaveUtils.LoadEnum<Slot>(null));
        Assert.Equal(Saved, SaveUtils.LoadDateTime(null, Saved));
        Assert.Equal(TimeSpan.Zero, SaveUtils.LoadTimeSpan(new SaveString("x")));
    }
}
