// Stand-in for the Facebook SDK's FB (canvas payments): the payment service answers unpaid, a cancelled order.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
    public static class FB
    {
        public static class Canvas
        {
            /// <summary>
            /// Asks the payment service for the product; it answers the callback with a cancelled
            /// result naming the product (nothing is ever paid).
            /// </summary>
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1,
                FacebookDelegate<IPayResult> callback = null)
            {
                string rawResult = JsonSerializer.Serialize(new Dictionary<string, object>
                {
                    { "product", product },
                    { "action", action },
                    { "quantity", quantity },
                    { "error_message", "User canceled the order." },
                    { "cancelled", true }
                });

                if (callback != null)
                    callback(new PayResult(true, rawResult));
            }
        }
    }
}
