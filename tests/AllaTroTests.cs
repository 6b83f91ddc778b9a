/*
 * Runs the alert HTTP server over loopback and checks that the older gateway Alert still reads its
 * intrusion details. A helper sends raw requests and returns the status code even for error
 * responses. The server test stores each callback's argument in a local, so the assertions can
 * tell which callbacks fired.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using AllaTro;
using Newtonsoft.Json;
using Xunit;

namespace Tests
{
    public class AllaTroTests
    {
        private static int Send(string url, string method, string body)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            // With no proxy, the request goes straight to the loopback listener.
            request.Proxy = null;
            if (body != null)
                using (var writer = new StreamWriter(request.GetRequestStream()))
                    writer.Write(body);
            // GetResponse throws WebException for statuses such as 400, so the code is read from
            // the attached response. An exception without a response propagates.
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                    return (int)response.StatusCode;
            }
            catch (WebException ex) when (ex.Response != null)
            {
                return (int)((HttpWebResponse)ex.Response).StatusCode;
            }
        }

        [Fact]
        public void ServerReceivesAlertsAndRejectsOtherMethods()
        {
            // Binding to port 0 makes the OS choose a free port, which is read and then released
            // for the server to use.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = $"http://127.0.0.1:{port}/";

            Alert received = null;
            Exception error = null;
            bool? running = null;
            var server = new HttpServer<Alert>
            {
                OnRequest = (headers, alert, raw) => received = alert,
                OnError = ex => error = ex,
                OnStatusChange = value => running = value
            };
            server.Start(port);
            try
            {
                Assert.True(running);
                // Type 4 and detection type 2 are enum ordinals; the assertions below check that
                // they map to INTRUSION_DETECTION and PERSON_FULL_BODY.
                string json = "{\"type\":4,\"id\":\"a1\",\"display_name\":\"Gate\",\"intrusion_detection_details\":{\"source\":{\"camera_id\":\"cam1\","
                    + "\"detections\":[{\"type\":2,\"bounding_box\":{\"x\":5,\"y\":6,\"width\":30,\"height\":40}}]}}}";
                Assert.Equal(200, Send(url, "POST", json));
                Assert.Equal(Alert.Type.INTRUSION_DETECTION, received.type);
                Assert.Equal("a1", received.id);
                var source = received.intrusion_detection_details.source;
                Assert.Equal("cam1", source.camera_id);
                var detection = source.detections.Single();
                Assert.Equal(ObjectType.PERSON_FULL_BODY, detection.type);
                Assert.Equal(30u, detection.bounding_box.width);

                received = null;
                // A GET is answered with 400 and calls neither OnRequest nor OnError.
                Assert.Equal(400, Send(url, "GET", null));
                Assert.Null(received);
                Assert.Null(error);

                // Truncated JSON still gets 200, but the parse failure reaches OnError as a
                // JsonException and OnRequest is not called.
                Assert.Equal(200, Send(url, "POST", "{\"type\":"));
                Assert.IsAssignableFrom<JsonException>(error);
                Assert.Null(received);
            }
            finally
            {
                server.Stop();
            }
            // Stop reports false through OnStatusChange.
            Assert.False(running);
        }

        [Fact]
        public void OlderAlertReadsIntrusionDetails()
        {
            // In the older dto, type 2 is INTRUSION_DETECTION_DIRECT and the details sit under
            // intrusion_detection_direct_details.
            var alert = JsonConvert.DeserializeObject<XProtectGateway.dto.Alert>(
                "{\"type\":2,\"intrusion_detection_direct_details\":{\"num_of_people\":3,\"source\":{\"camera_id\":\"cam2\"}}}");
            Assert.Equal(XProtectGateway.dto.Alert.Type.INTRUSION_DETECTION_DIRECT, alert.type);
            Assert.Equal(3u, alert.intrusion_detection_direct_details.num_of_people);
            Assert.Equal("cam2", alert.intrusion_detection_direct_details.source.camera_id);
        }
    }
}
