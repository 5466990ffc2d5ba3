using UnityEngine;
using Xunit;

public class ARObjectEnablerTests
{
    private static GameObject Enabler(ARInteractor interactor)
    {
        var target = new GameObject("Target");
        var enabler = Host.Make<ARObjectEnabler>();
        Engine.Set(enabler, "_gameObject", target);
        enabler.ArInteractor = interactor;
        enabler.gameObject.SetActive(true);
        return target;
    }

    [Fact]
    public void InteractorDecidesTheObjectAndNoInteractorLeavesIt()
    {
        Host.Boot();
        var decided = Enabler(new ARInteractor());
        var left = Enabler(null);
        Host.Frames(1);
        Assert.False(decided.activeSelf);
        Assert.True(left.activeSelf);
    }
}
