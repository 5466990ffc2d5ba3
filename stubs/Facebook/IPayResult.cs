// Stand-in for the Facebook SDK's IPayResult: the answer of a canvas payment.
namespace Facebook.Unity
{
    public interface IPayResult : IResult
    {
    }
}
