using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace MetMotMk.Tests
{
	public class VersionTests
	{
		[Fact]
		public void SerialsGoBothWays()
		{
			var version = new Version();
			Assert.Equal("1.2", version.ToString());
			Assert.Equal(1208000000, version.Serial);

			version.Serial = 1218000000;
			Assert.Equal("1.21", version.ToString());
			Assert.Equal(1218000000, version.Serial);
		}

		[Fact]
		public void ABetaVersionCarriesItsNumber()
		{
			var version = new Version();
			version.Serial = 1301034000;
			Assert.Equal("1.3β3.4", version.ToString());
			Assert.Equal(1301034000, version.Serial);
			Assert.True(version.Serial < new Version { Serial = 1308000000 }.Serial);
		}

		[Fact]
		public void AnUpdateFileThatIsNotANumberGivesTheErrorBox()
		{
			// The update server, reached as the proxy on this machine, answers one request.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Task server = Task.Run(() =>
			{
				using (TcpClient client = listener.AcceptTcpClient())
				using (NetworkStream stream = client.GetStream())
				{
					var reader = new StreamReader(stream);
					while (!string.IsNullOrEmpty(reader.ReadLine()))
					{
					}
					byte[] reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 8\r\n\r\nversion\n");
					stream.Write(reply, 0, reply.Length);
				}
			});
			Form1 form = App.Start();
			var config = App.Field<Option.Config>(form, "config");
			config.Version.ProxySetting = Option.Proxy.Settings.MANUAL;
			config.Version.ProxyHost = "127.0.0.1";
			config.Version.ProxyPort = ((IPEndPoint)listener.LocalEndpoint).Port;

			var captions = App.Answer(() => App.Call(form, "menuItemCheckVersion_Click", null, null));
			server.Wait();
			listener.Stop();

			Assert.Equal(new[] { "エラー" }, captions);
			Assert.Equal(Cursors.Default, form.Cursor);
			App.Close(form);
		}
	}
}
