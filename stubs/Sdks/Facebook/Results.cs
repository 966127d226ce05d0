// Stands in for the Facebook SDK for Unity's result interfaces (IResult, ILoginResult, IGraphResult, IAppRequestResult,
// IAppLinkResult) and gives the one result class that FB calls back with.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }

        string RawResult { get; }

        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IAppLinkResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }

    internal class Result : ILoginResult, IGraphResult, IAppLinkResult, IAppRequestResult
    {
        public string Error { get; set; }

        public bool Cancelled { get; set; }

        public string RequestID { get; set; }

        public string RawResult
        {
            get { return null; }
        }

        public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();

        public IEnumerable<string> To { get; } = new string[0];
    }
}
