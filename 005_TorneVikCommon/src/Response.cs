/*
 * Protobuf-serialized result envelope carrying a success flag, an error and a trace, with static
 * factories that build generic Response<T> or plain Response instances. The success factories rely
 * on the constructor setting IsSuccess to true, and the failure factories set the error and clear
 * the flag.
 */
using ProtoBuf;
namespace TorneVik.Common
{
    [ProtoContract]
    public class Response
    {
        public Response()
        {
            IsSuccess = true;
        }
        [ProtoMember(1)]
        public Error Error { get; set; }
        [ProtoMember(2)]
        public bool IsSuccess { get; set; }
        [ProtoMember(3)]
        public string Trace { get; set; }
        /// <summary>
        /// Converts to a typed response that keeps success or error but never data, so a successful
        /// source yields Success with null Data.
        /// </summary>
        public Response<T> Cast<T>() where T : class
        {
            if (this.IsSuccess)
                return Success<T>((T)null);
            return Failure<T>(this.Error);
        }
        public static Response<T> Success<T>(T data)
        {
            var response = new Response<T>();
            response.Data = data;
            return response;
        }
        public static Response<T> Failure<T>(Error error)
        {
            var response = new Response<T>();
            response.Error = error;
            response.IsSuccess = false;
            return response;
        }
        /// <summary>
        /// Failure that still carries a data payload alongside the error.
        /// </summary>
        public static Response<T> Failure<T>(Error error, T data)
        {
            var response = new Response<T>();
            response.Error = error;
            response.Data = data;
            response.IsSuccess = false;
            return response;
        }
        public static Response Failure(Error error)
        {
            var response = new Response();
            response.Error = error;
            response.IsSuccess = false;
            return response;
        }
        public static Response Success()
        {
            return new Response();
        }
        /// <summary>
        /// Lets an Error be returned directly where a Response is expected, producing a failed
        /// response.
        /// </summary>
        public static implicit operator Response(Error e)
        {
            return Failure(e);
        }
    }
}
