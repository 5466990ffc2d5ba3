/*
 * Tests UnityObjectManager.Default: copying an object with its children, placing a copy at a
 * position, and destroying objects after a delay or at once.
 */
using BRIBEVEL.Core;
using UnityEngine;
using Xunit;

public class UnityObjectManagerTests
{
    [Fact]
    public void InstantiatesCopiesAndDestroysLaterOrAtOnce()
    {
        Host.Boot();
        var objects = UnityObjectManager.Default;
        var crate = new GameObject("crate");
        new GameObject("lid").transform.SetParent(crate.transform);
        var copy = (GameObject)objects.Instantiate(crate);
        var placed = (GameObject)objects.Instantiate(crate, new Vector3(1, 2, 3), Quaternion.identity);
        Assert.NotSame(crate, copy);
        Assert.Equal(2, copy.GetComponentsInChildren<Transform>(true).Length);
        Assert.True(placed.transform.position == new Vector3(1, 2, 3));
        Assert.True(crate.transform.position == Vector3.zero);
        // A zero-delay Destroy still leaves the object alive until the next frame runs.
        objects.Destroy(copy, 0f);
        Assert.True(copy);
        Engine.Frame(0.1f);
        Assert.False(copy);
        // With a one-second delay the object survives five 0.1 s frames and is gone after six
        // more.
        objects.Destroy(placed, 1f);
        Host.Frames(5);
        Assert.True(placed);
        Host.Frames(6);
        Assert.False(placed);
        objects.DestroyImmediate(crate, false);
        Assert.False(crate);
    }
}
