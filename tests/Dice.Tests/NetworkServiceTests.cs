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
        public async Task RequestGoesThroughNetworkServiceAndItsProtobufResponseIsDecoded()
        {
            var model = (TypeModel)System.Activator.CreateInstance("Dice.Client.Serializers", "Dice.Client.Serializers").Unwrap();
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
                var serving = Task.Run(() =>
                {
                    var context = server.GetContext();
                    path = context.Request.Url.AbsolutePath;
                    sent = (PusherAuthRequest)model.Deserialize(context.Request.InputStream, null, typeof(PusherAuthRequest));
                    var body = new MemoryStream();
                    model.Serialize(body, new Response<PusherAuthResponse> { Data = new PusherAuthResponse { Auth = "signed:" + sent.SocketId } });
                    context.Response.OutputStream.Write(body.ToArray(), 0, (int)body.Length);
                    context.Response.Close();
                });

                // Wired as Bootstrap.Awake does it.
                var host = new GameObject("Bootstrap").AddComponent<Host>();
                TorneVikServices.IsPusherEnabled = true;
                TorneVikServices.Initialize(() => new DeviceInfo(), "http://127.0.0.1:" + port, model, host, null, 20f, null, 2);
                NetworkService.OfflineIsError = false;
                NetworkService.DisableResponseSignatures = true;
                CommonServiceFactory.Register(host.GetComponent<BackgroundWork>());

                PusherAuthResponse auth = null;
                Error error = null;
                var done = false;
                PusherService.Instance.Authorize("private-7", "12.34", (a, e) => { auth = a; error = e; done = true; });
                for (var frame = 0; !done && frame < 10000; frame++)
                {
                    Engine.RunFrame();
                    Thread.Sleep(1);
                }

                await serving;
                Assert.Equal("/pusher/authenticate", path);
                Assert.Equal("private-7", sent.ChannelName);
                Assert.True(done);
                Assert.Null(error);
                Assert.Equal("signed:12.34", auth.Auth);
            }
        }
    }
}
