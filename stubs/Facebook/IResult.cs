// Stand-in for the Facebook SDK's IResult: the answer of a Facebook call.
namespace Facebook.Unity
{
    public interface IResult
    {
        bool Cancelled { get; }

        string RawResult { get; }
    }
}
