/*
 * Tests the typed coroutine that StartCoroutine<T> returns on a MonoBehaviour. The tests drive it
 * frame by frame through the test host. They check when the value appears, that Finished is raised
 * exactly once, how a thrown exception is kept, and what Cancel does before and after a value
 * exists. Each test boots the host and then creates a fresh owner component to run its work.
 */
using System;
using System.Collections;
using System.IO;
using BRIBEVEL;
using UnityEngine;
using Xunit;

public class CoroutineTests
{
    /// <summary>
    /// An empty component that exists only so a coroutine has a MonoBehaviour to run on.
    /// </summary>
    private class Owner : MonoBehaviour
    {
    }

    private static Owner Boot()
    {
        Host.Boot();
        return new GameObject("owner").AddComponent<Owner>();
    }

    private static IEnumerator Frames(int count)
    {
        for (var i = 0; i < count; i++)
        {
            yield return null;
        }
    }

    [Fact]
    public void ValueComesAfterTheWaitsItYields()
    {
        var owner = Boot();
        var steps = 0;
        var finished = 0;
        IEnumerator Work()
        {
            yield return owner.StartCoroutine(Frames(3));
            steps++;
            yield return 42;
            steps++;
        }
        // The typed coroutine takes the first yielded value of type T as its result. Nested waits
        // such as the three-frame Frames coroutine are awaited, not taken as the value.
        var work = owner.StartCoroutine<int>(Work());
        work.Finished += () => finished++;
        Host.Frames(2);
        Assert.False(work.HasValue);
        // Reading Value before a result exists throws instead of returning default(int).
        Assert.Throws<InvalidOperationException>(() => work.Value);
        Host.Frames(4);
        Assert.Equal(42, (int)work);
        Assert.Equal(1, finished);
        Host.Frames(2);
        // steps stays at 1 because the work stops at yield return 42, so the line after it never
        // runs even though more frames pass.
        Assert.Equal(1, steps);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void ExceptionIsKeptAndThrownOnEveryRead()
    {
        var owner = Boot();
        var error = new InvalidDataException("bad data");
        IEnumerator Work()
        {
            yield return null;
            throw error;
        }
        var work = owner.StartCoroutine<string>(Work());
        var finished = false;
        work.Finished += () => finished = true;
        Engine.Frame(0.1f);
        Assert.True(finished);
        Assert.False(work.IsCancelled);
        // The exception thrown inside the work is kept. Every read of Value rethrows the same
        // instance, and the exception is not written to the log.
        Assert.Same(error, Assert.Throws<InvalidDataException>(() => work.Value));
        Assert.Same(error, Assert.Throws<InvalidDataException>(() => work.Value));
        Assert.False(Host.Logged("bad data"));
    }

    [Fact]
    public void CancelStopsTheWorkOnce()
    {
        var owner = Boot();
        var steps = 0;
        var disposed = false;
        IEnumerator Work()
        {
            try
            {
                while (true)
                {
                    steps++;
                    yield return null;
                }
            }
            finally
            {
                disposed = true;
            }
        }
        var work = owner.StartCoroutine<int>(Work());
        var finished = 0;
        work.Finished += () => finished++;
        Host.Frames(2);
        // The second Cancel must not raise Finished again or change the state, as the count of 1
        // below shows.
        work.Cancel();
        work.Cancel();
        var stepped = steps;
        Host.Frames(3);
        Assert.Equal(stepped, steps);
        // Cancel disposes the enumerator, so its finally block runs and it is never stepped again.
        Assert.True(disposed);
        Assert.True(work.IsCancelled);
        Assert.Throws<OperationCanceledException>(() => work.Value);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void CancelAfterTheValueKeepsIt()
    {
        var owner = Boot();
        IEnumerator Work()
        {
            yield return null;
            yield return "done";
        }
        var work = owner.StartCoroutine<string>(Work());
        Host.Frames(2);
        // After two frames the work has already yielded "done", so Cancel leaves the result in
        // place and IsCancelled stays false.
        work.Cancel();
        Assert.False(work.IsCancelled);
        Assert.Equal("done", work.Value);
    }
}
