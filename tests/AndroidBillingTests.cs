/*
 * Drives the Android billing binding, where nothing is paid. The constructor writes a two-product
 * catalogue that supplies names and prices, and Dispose deletes it. Listen subscribes the handlers
 * to the binding's static events around a boot and the test body, then unsubscribes in finally, so
 * a failing assertion leaves no handler for later tests. Each handler appends to _answers, so the
 * asserted list shows the order in which the store answered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BRIBEVEL.Modules.IAPModule;
using UnityEngine;
using Xunit;
using static BRIBEVEL.Modules.IAPModule.AndroidBillingBinding;

public class AndroidBillingTests : IDisposable
{
    private static readonly string Catalogue = Path.Combine(AppContext.BaseDirectory, "Store.json");
    private readonly List<string> _answers = new List<string>();
    private PurchaseInfo _purchase;
    private SubscriptionInfo _subscription;

    public AndroidBillingTests()
    {
        // Only gems and vip are listed, so coins is unknown to the store.
        File.WriteAllText(Catalogue, "{\"gems\":{\"name\":\"Gems\",\"price\":\"$0.99\"},\"vip\":{\"name\":\"VIP\",\"price\":\"$4.99\"}}");
    }

    public void Dispose()
    {
        File.Delete(Catalogue);
    }

    private void Started(bool ok) => _answers.Add("started " + ok);
    private void Products(bool ok) => _answers.Add("products " + ok);
    private void Purchases(bool ok) => _answers.Add("purchases " + ok);
    private void Consumed(string sku, bool ok) => _answers.Add("consumed " + sku + " " + ok);
    private void Subscribed(SubscriptionInfo info) => _subscription = info;

    private void Bought(PurchaseInfo info, PurchaseResult result)
    {
        _purchase = info;
        _answers.Add(info.Sku + " " + info.IsSubscription + " " + result);
    }

    /// <summary>Listens to the store's answers while the action runs (the events are static).</summary>
    private void Listen(Action action)
    {
        OnBillingStarted += Started;
        OnProductsUpdateFinished += Products;
        OnPurchasesUpdateFinished += Purchases;
        OnConsumeFinished += Consumed;
        OnPurchaseFinished += Bought;
        OnSubscriptionUpdated += Subscribed;
        try
        {
            Host.Boot();
            action();
        }
        finally
        {
            OnBillingStarted -= Started;
            OnProductsUpdateFinished -= Products;
            OnPurchasesUpdateFinished -= Purchases;
            OnConsumeFinished -= Consumed;
            OnPurchaseFinished -= Bought;
            OnSubscriptionUpdated -= Subscribed;
        }
    }

    [Fact]
    public void StoreAnswersUnpaid()
    {
        Listen(() =>
        {
            Initialize("google-key", new[] { "gems", "vip" }, new string[0]);
            Assert.True(IsBillingIsAvailable());
            SetPlayerId("p1");
            // The empty key is dropped: the log reports one payload entry.
            SetPayload(new Dictionary<string, object> { { "clan", "red" }, { "", "x" } });
            BuyProduct("gems", "shop", new Dictionary<string, string> { { "from", "menu" } });
            BuySubscription("vip", "shop", new string[0], null);
            // An unknown sku answers SKU_INVALID, while known ones answer FAILED because nothing
            // is paid.
            BuyProduct("coins", "shop", null);
            ConsumeProduct("gems");
            UpdateProducts();
            UpdatePurchases();
            // The paying flag is set only by MarkAsPayingUser.
            Assert.False(IsPayingUser());
            MarkAsPayingUser();
            Assert.True(IsPayingUser());
            var gems = GetProduct("gems");
            Assert.Equal(("Gems", "gems", "$0.99"), (gems.Name, gems.Sku, gems.Price));
            Assert.Null(GetProduct("coins"));
            Assert.Null(GetPurchase("gems"));
            Assert.Equal(new[] { "started True", "gems False FAILED", "vip True FAILED", "coins False SKU_INVALID", "consumed gems False",
                "products True", "purchases True" }, _answers);
            Assert.True(Host.Logged("Billing: Google Play started with 2 products"));
            Assert.True(Host.Logged("Billing: product gems at shop for player p1 (payload entries: 1): not paid"));
        });
    }

    [Fact]
    public void NativeStringsAreParsed()
    {
        Listen(() =>
        {
            InitializeForAmazon(new[] { "gems" }, new string[0]);
            // The receiver is named after the binding's full type name; SendMessage stands for the
            // native callbacks.
            var receiver = GameObject.Find(typeof(AndroidBillingBinding).FullName);
            var expiry = new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc);
            // Fields split on ';': sku, order id, token, subscription flag, expiry in Unix
            // milliseconds and result; the lower-case result still parses as USER_CANCELED.
            receiver.SendMessage("onPurchaseFinished", "vip;GPA.1;tok1;true;1700000000123;user_canceled");
            Assert.Equal("vip True USER_CANCELED", _answers[1]);
            // 1700000000123 here and 1700000000000 later must give the same whole-second expiry.
            Assert.Equal(("GPA.1", "tok1", expiry), (_purchase.OrderId, _purchase.Token, _purchase.SubscriptionExpiration));
            // An unparsable time gives DateTime.MinValue and an error line, yet the purchase is
            // still reported.
            receiver.SendMessage("onPurchaseFinished", "gems;GPA.2;tok2;false;soon;SUCCESS");
            Assert.Equal(DateTime.MinValue, _purchase.SubscriptionExpiration);
            Assert.True(Host.Logged("[Error] IAP: Couldn't parse"));
            // Only two fields: an IndexOutOfRangeException is logged and no answer is added.
            receiver.SendMessage("onPurchaseFinished", "gems;GPA.3");
            receiver.SendMessage("onConsumeFinished", "gems;true");
            Assert.Equal(new[] { "started True", "vip True USER_CANCELED", "gems False SUCCESS", "consumed gems True" }, _answers);
            Assert.True(Host.Logged("[Error] IndexOutOfRangeException"));
            receiver.SendMessage("onSubscriptionExpirationUpdated", "vip;GPA.1;tok9;1700000000000");
            Assert.Equal(("vip", "GPA.1", "tok9", expiry), (_subscription.Sku, _subscription.OrderId, _subscription.Token, _subscription.Expiration));
            _subscription = null;
            // An empty message leaves the subscription untouched.
            receiver.SendMessage("onSubscriptionExpirationUpdated", "");
            Assert.Null(_subscription);
            receiver.SendMessage("onException", "store down");
            Assert.True(Host.Logged("[Error] IAP: store down"));
        });
    }
}
