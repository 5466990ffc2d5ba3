/*
 * Converts a dictionary to a Java HashMap through HashMapFromDictionary and expects empty keys,
 * null values and empty strings to be dropped, values to be stored as strings (7 becomes "7"), and
 * a null dictionary to give an empty map.
 */
using System.Collections.Generic;
using BRIBEVEL;
using Xunit;

public class AndroidUtilsTests
{
    [Fact]
    public void HashMapSkipsEmptyKeysAndValues()
    {
        Host.Boot();
        var parameters = new Dictionary<string, object>
        {
            { "level", 7 }, { "mode", "arena" }, { "", "x" }, { "none", null }, { "blank", "" }
        };
        using (var map = parameters.HashMapFromDictionary())
        {
            Assert.Equal(2, map.Call<int>("size"));
            Assert.Equal("7", map.Call<string>("get", "level"));
            Assert.Equal("arena", map.Call<string>("get", "mode"));
        }
        Assert.Equal(0, ((IDictionary<string, object>)null).HashMapFromDictionary().Call<int>("size"));
    }
}
