/*
 * Tests the pay example component: type a product id, click "Call Pay", then check the single
 * response line in the log.
 */
using UnityEngine;
using Xunit;

public class PayTests
{
    [Fact]
    public void CallPayPaysTheTypedProductAndHandlesTheUnpaidResult()
    {
        Host.Boot();
        Host.Make<Facebook.Unity.Example.Pay>().gameObject.SetActive(true);

        Engine.Type("coins.100");
        Host.Frames(1);
        // Typing alone sends nothing. The response appears only after the click and one frame.
        Assert.DoesNotContain(Engine.Log, line => line.Contains("Response"));
        Engine.Click("Call Pay");
        Host.Frames(1);
        var result = Assert.Single(Engine.Log, line => line.Contains("Response"));
        Assert.StartsWith("[Log] Cancelled Response:", result);
        Assert.Contains("\"product\":\"coins.100\"", result);
        Assert.Contains("\"action\":\"purchaseitem\",\"quantity\":1", result);
    }
}
