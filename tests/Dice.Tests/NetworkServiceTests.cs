/*
 * Checks a Pusher authorization request end to end against a local HTTP server that stands in for
 * the backend. The server task reads each request body with the same protobuf model the client
 * uses, answers with a signed success and then a signed failure, and records the path and request
 * it saw. The client side is wired into the services, and Authorize is called twice; each call is
 * driven by pumping engine frames until its callback fires. The assertions then check what reached
 * the server and what the callback decoded.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ProtoBuf.Meta;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine;
using Xunit;

namespace Dice.Tests
{
    public class NetworkServiceTests
    {
        public class Host : MonoBehaviour
        {
        }

        [Fact]
        public async Task RequestGoesThroughNetworkServiceAndItsResponseOrErrorIsDecoded()
        {
            // One TypeModel serves both sides, so the server decodes and encodes exactly as the
            // client does.
            var model = (TypeModel)System.Activator.CreateInstance("Dice.Client.Serializers", "Dice.Client.Serializers").Unwrap();
            // Port 0 makes the OS pick a free port. The probe is stopped so that HttpListener can
            // bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                string path = null;
                PusherAuthRequest sent = null;
                // The first request is signed; the second one is refused with an error. Each answer carries the server's signature.
                var serving = Task.Run(() =>
                {
                    // The loop serves exactly two requests and then ends the task that is awaited
                    // at the end.
                    for (var i = 0; i < 2; i++)
                    {
                        var context = server.GetContext();
                        path = context.Request.Url.AbsolutePath;
                        sent = (PusherAuthRequest)model.Deserialize(context.Request.InputStream, null, typeof(PusherAuthRequest));
                        var body = new MemoryStream();
                        // For socket id "12.34", the first answer carries Auth "signed:12.34". The
                        // second is error 4001, with the channel name taken from that request.
                        model.Serialize(body, i == 0
                            ? Response.Success(new PusherAuthResponse { Auth = "signed:" + sent.SocketId })
                            : Response.Failure<PusherAuthResponse>(new Error(4001, "Not a member of " + sent.ChannelName)));
                        var query = context.Request.RawUrl.Split('?');
                        // The signature covers the method, the path and query taken apart from
                        // RawUrl, and the exact body bytes, keyed from the default session token.
                        context.Response.Headers["X-TorneVik-Signature"] = RequestSigningUtility.ComputeSignature(RequestSigningUtility.DeriveSigningKey(RequestSigningUtility.GetDefaultSessionToken()),
                            RequestSigningUtility.BuildMessageString("POST", query[0], query[1], false, body.ToArray(), 0, (int)body.Length));
                        context.Response.OutputStream.Write(body.ToArray(), 0, (int)body.Length);
                        context.Response.Close();
                    }
                });

                // Wired as Bootstrap.Awake does it.
                var host = new GameObject("Bootstrap").AddComponent<Host>();
                TorneVikServices.IsPusherEnabled = true;
                TorneVikServices.Initialize(() => new DeviceInfo(), "http://127.0.0.1:" + port, model, host, null, 20f, null, 2);
                NetworkService.OfflineIsError = false;
                CommonServiceFactory.Register(host.GetComponent<BackgroundWork>());

                PusherAuthResponse auth = null;
                Error error = null;
                var done = false;
                Action run = () =>
                {
                    // Frames are pumped until the callback sets done, capped at 10000 frames of
                    // about 1 ms each.
                    for (var frame = 0; !done && frame < 10000; frame++)
                    {
                        Engine.RunFrame();
                        Thread.Sleep(1);
                    }
                };
                PusherService.Instance.Authorize("private-7", "12.34", (a, e) => { auth = a; error = e; done = true; });
                run();
                Assert.Equal("/pusher/authenticate", path);
                Assert.Equal("private-7", sent.ChannelName);
                Assert.Null(error);
                Assert.Equal("signed:12.34", auth.Auth);

                // Reset so that run waits for the second callback rather than returning at once.
                done = false;
                PusherService.Instance.Authorize("private-8", "12.34", (a, e) => { auth = a; error = e; done = true; });
                run();
                // Awaiting the server task also surfaces any exception thrown while serving.
                await serving;
                Assert.Equal(4001, error.ErrorCode);
                Assert.Equal("Not a member of private-8", error.Message);
            }
        }
    }
}
