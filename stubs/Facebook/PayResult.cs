// Stand-in for the Facebook SDK's PayResult: what the payment service answered for one product.
namespace Facebook.Unity
{
    internal class PayResult : IPayResult
    {
        public PayResult(bool cancelled, string rawResult)
        {
            Cancelled = cancelled;
            RawResult = rawResult;
        }

        public bool Cancelled { get; private set; }

        public string RawResult { get; private set; }
    }
}
