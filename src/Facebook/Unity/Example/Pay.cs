/*
 * Example menu with a text field for a product and a button that calls the Facebook canvas Pay API
 * for one unit of that product with the purchaseitem action. The result goes to the menu's
 * HandleResult.
 */
#pragma warning disable 414

namespace Facebook.Unity.Example
{
    using UnityEngine;

    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            // Passed by ref so the field edits payProduct directly on each GUI pass.
            this.LabelAndTextField("Product: ", ref this.payProduct);

            if (this.Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10);
        }

        private void CallFBPay()
        {
            FB.Canvas.Pay(
                product: this.payProduct,
                action: "purchaseitem",
                quantity: 1,
                callback: this.HandleResult);
        }
    }
}
