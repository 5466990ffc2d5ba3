// Stand-in for the Facebook SDK's FacebookDelegate: the callback a Facebook call answers through.
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
