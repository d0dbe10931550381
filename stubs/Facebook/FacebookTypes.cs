// Stand-in for the Facebook SDK: Graph API result types, callback delegate and HTTP method.
namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
	}

	public interface IResult
	{
		string RawResult { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	internal class GraphResult : IGraphResult
	{
		public string RawResult { get; private set; }

		public GraphResult(string rawResult)
		{
			RawResult = rawResult;
		}
	}
}
