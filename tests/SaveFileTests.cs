/*
 * Tests SaveFile: a named file in a folder, written and read with a secret string. The tests check
 * existence, that the text is not stored as plain text, overwriting, deleting, and that a wrong
 * secret does not give back the content.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using BRIBEVEL.Core;
using UnityEngine;
using Xunit;

public class SaveFileTests
{
    private static SaveFile NewFile()
    {
        return new SaveFile("profile" + Guid.NewGuid().ToString("N"), Application.persistentDataPath);
    }

    [Fact]
    public void WritesReadsBackAndDeletes()
    {
        var file = NewFile();
        Assert.False(file.Exists);
        // A file with an empty name does not exist.
        Assert.False(new SaveFile("", Application.persistentDataPath).Exists);
        file.Write("s3cret", "{\"coins\":12}");
        Assert.True(file.Exists);
        // The stored file does not contain the written text as plain text.
        Assert.DoesNotContain("coins", File.ReadAllText(file.FullPath));
        Assert.Equal("{\"coins\":12}", file.Read("s3cret"));
        file.Write("s3cret", "ok");
        Assert.Equal("ok", file.Read("s3cret"));
        file.Delete();
        Assert.False(file.Exists);
    }

    [Fact]
    public void WrongSecretDoesNotReadTheContent()
    {
        var file = NewFile();
        file.Write("s3cret", "{\"coins\":12}");
        // A wrong secret may throw CryptographicException or return other text, and the test
        // accepts either.
        string read = null;
        try
        {
            read = file.Read("other");
        }
        catch (CryptographicException)
        {
        }
        Assert.NotEqual("{\"coins\":12}", read);
        file.Delete();
    }
}
