// Stands in for the game's server: an ASP.NET Core program on 127.0.0.1 (port from the first argument) that answers
// the routes the client calls at start-up and log-in. Bodies are protobuf, read and written with the project's DTOs
// and the Dice.Client.Serializers type model, as NetworkService sends and reads them; every answer is a Response
// (payload at field 101). The client reaches it as its proxy (http_proxy=http://127.0.0.1:PORT), so requests arrive
// in absolute form, which Kestrel takes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.Extensions.Logging;
using ProtoBuf.Meta;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace GameServer
{
    public static class Program
    {
        // NetworkService.SessionTokenHeaderKey: the signed-in user's SecretKey.
        private const string SessionTokenHeader = "X-TorneVik-SessionToken";

        // NetworkService checks each answer against this header: RequestSigningUtility's signature of the request's
        // method, route, query and obfuscated flag and of the answer's bytes, keyed by the caller's session token.
        private const string SignatureHeader = "X-TorneVik-Signature";

        // What the client's HTTP stack escapes (spaces and the like) in the route and query that the client signed
        // unescaped, as it built them; they are read back before signing.
        private static readonly Regex Escaped = new Regex("(%(20|22|3C|3E|5C|5E|60|7B|7C|7D|[89A-F][0-9A-F]))+", RegexOptions.IgnoreCase);

        internal static readonly TypeModel Model = new Dice.Client.Serializers();

        public static void Main(string[] args)
        {
            Build(int.Parse(args[0]), args.Skip(1).ToArray()).Run();
        }

        // The features named after the port are rolled out to every client.
        public static WebApplication Build(int port, params string[] features)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, port, listen => listen.Use(next => connection => Realtime.Tunnel(connection, next, port))));
            var app = builder.Build();
            var game = new Game(features);
            game.MapSystem(app);

            foreach (var route in game.Routes)
            {
                app.MapMethods("/" + route.Pattern, new[] { route.Verb }, async context =>
                    await Send(context, Run(game, route, context, await ReadBody(context), context.Request.Path.Value + context.Request.QueryString), route.Obfuscated));
            }
            // A batch carries several requests (route, method, body) and gets their encoded answers back in order.
            app.MapPost("/" + NetworkingRoutes.Batching, async context =>
            {
                var requests = (List<BatchedRequest>)Model.Deserialize(new MemoryStream(await ReadBody(context)), null, typeof(List<BatchedRequest>));
                var answers = new List<byte[]>();
                foreach (var request in requests ?? new List<BatchedRequest>())
                {
                    var route = game.Routes.FirstOrDefault(r => r.Verb == request.Method.ToString().ToUpperInvariant() && r.Matches(request.MethodName));
                    var answer = route == null ? NotServed(request.Method + " " + request.MethodName) : Run(game, route, context, request.Content?.ToArray(), request.MethodName);
                    Console.WriteLine("  " + request.Method.ToString().ToUpperInvariant() + " /" + request.MethodName.Split('?')[0].TrimStart('/') + " -> " + (answer.Error == null ? "ok" : answer.Error.ToString()));
                    answers.Add(Encode(answer, route != null && route.Obfuscated));
                }
                await Send(context, new BatchedResponse { Data = answers });
            });
            // NetworkService.Reconnect reads the heartbeat as text.
            app.MapGet("/heartbeat", () => "{\"Error\":null,\"IsSuccess\":true}");
            app.MapFallback(context => Send(context, NotServed(context.Request.Method + " " + context.Request.Path)));
            return app;
        }

        // The call's path and query are the request's own, or those of a batched request.
        // The body of a route that the client obfuscates is read back from its obfuscated form.
        private static Response Run(Game game, Route route, HttpContext context, byte[] body, string path)
        {
            if (route.Obfuscated && body != null)
            {
                ObfuscatorUtility.Obfuscate(body, 0, body.Length);
            }
            var query = context.Request.Query.ToDictionary(q => q.Key, q => q.Value.ToString());
            var parts = path.Split('?');
            foreach (var pair in parts.Length > 1 ? Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(parts[1]) : new Dictionary<string, Microsoft.Extensions.Primitives.StringValues>())
            {
                query[pair.Key] = pair.Value.ToString();
            }
            lock (game)
            {
                return route.Handle(new Call
                {
                    Body = body,
                    AppDataId = context.Request.Query["c_app_data_id"],
                    Account = game.Session(context.Request.Headers[SessionTokenHeader]),
                    Path = route.Arguments(parts[0]),
                    Query = query
                });
            }
        }

        private static async Task<byte[]> ReadBody(HttpContext context)
        {
            var body = new MemoryStream();
            await context.Request.Body.CopyToAsync(body);
            return body.ToArray();
        }

        private static Response NotServed(string request)
        {
            return Response.Failure(new Error(0, "The server does not serve " + request, HttpStatusCode.NotFound));
        }

        private static byte[] Encode(Response response, bool obfuscated = false)
        {
            var stream = new MemoryStream();
            Model.Serialize(stream, response);
            var bytes = stream.ToArray();
            if (obfuscated)
            {
                ObfuscatorUtility.Obfuscate(bytes, 0, bytes.Length);
            }
            return bytes;
        }

        // The client's own query follows the last '?', as a route may carry a query of its own; with no session token the
        // client signs with the default one. BuildMessageString reuses one builder, so answers are signed one at a time.
        private static string Sign(HttpContext context, byte[] bytes)
        {
            var target = Escaped.Replace(new Uri(new Uri("http://localhost"), context.Features.Get<IHttpRequestFeature>().RawTarget).PathAndQuery, m => Uri.UnescapeDataString(m.Value));
            var split = target.Contains('?') ? target.LastIndexOf('?') : target.Length;
            bool obfuscated;
            bool.TryParse(context.Request.Headers[CommonConstants.Api.EncryptedHeaderKey], out obfuscated);
            string token = context.Request.Headers[SessionTokenHeader];
            lock (Escaped)
            {
                var message = RequestSigningUtility.BuildMessageString(context.Request.Method, target.Substring(0, split), target.Substring(Math.Min(split + 1, target.Length)), obfuscated, bytes, 0, bytes.Length);
                return RequestSigningUtility.ComputeSignature(RequestSigningUtility.DeriveSigningKey(string.IsNullOrEmpty(token) ? RequestSigningUtility.GetDefaultSessionToken() : token), message);
            }
        }

        private static async Task Send(HttpContext context, Response response, bool obfuscated = false)
        {
            var bytes = Encode(response, obfuscated);
            Console.WriteLine(context.Request.Method + " " + context.Request.Path + " -> " + (response.Error == null ? "ok" : response.Error.ToString()));
            context.Response.StatusCode = response.IsSuccess ? 200 : (int)response.Error.StatusCode;
            context.Response.ContentType = "application/x-protobuf";
            context.Response.Headers[SignatureHeader] = Sign(context, bytes);
            await context.Response.Body.WriteAsync(bytes, 0, bytes.Length);
        }
    }
}
