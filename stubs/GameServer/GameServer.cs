// Stand-in for the game's server (not here): a small HTTP server on 127.0.0.1. It speaks the protocol as the
// client has it — field names and codes are the client's hidden literals, as written — and answers what the
// client reads: login and registration (a user named from the request, a token), the server time in
// milliseconds from this machine's clock, the save upload (kept), and the online challenge's fetch (giving
// back what was kept) and submit. The request's URL as the client has it comes in the X-Game-Url header and a
// header with a hidden (blank) name in X-Game-Header (see the WWW stand-in); what is kept lives in a file.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public sealed class GameServer : IDisposable
{
	private readonly HttpListener listener = new HttpListener();
	private readonly string storeFile;
	private readonly object gate = new object();
	public readonly string Url;

	// Starts on a free port of 127.0.0.1; what it keeps goes to server.json in the folder given.
	public GameServer(string folder)
	{
		this.storeFile = Path.Combine(folder, "server.json");
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		this.Url = "http://127.0.0.1:" + port + "/";
		this.listener.Prefixes.Add(this.Url);
		this.listener.Start();
		new Thread(this.Serve) { IsBackground = true }.Start();
	}

	private void Serve()
	{
		while (this.listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = this.listener.GetContext();
			}
			catch (HttpListenerException)
			{
				return;
			}
			catch (ObjectDisposedException)
			{
				return;
			}
			byte[] reply;
			lock (this.gate)
			{
				reply = Encoding.UTF8.GetBytes(this.Answer(context.Request).ToJsonString());
			}
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}

	private JsonObject Answer(HttpListenerRequest request)
	{
		string url = Uri.UnescapeDataString(request.Headers["X-Game-Url"] ?? "");
		string hidden = request.Headers["X-Game-Header"];
		long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		if (request.HttpMethod == "POST")
		{
			JsonObject body = JsonNode.Parse(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd()).AsObject();
			JsonObject store = this.Load();
			if (body.ContainsKey("K29udGVudA=="))
			{
				// The challenge submit: the player's payload and encoded level.
				store["challenge"] = body["K29udGVudA=="].ToString();
				store["level"] = body["LWRo"].ToString();
				this.Save(store);
				return new JsonObject { ["K29kZQ=="] = "ejAw" };
			}
			// The save upload.
			store["upload"] = body[""].ToString();
			this.Save(store);
			return new JsonObject { ["eW9kZQ=="] = "KDAw" };
		}
		if (url != "")
		{
			// Login, device login, registration: the account is named from the request (its URL is all the
			// client sends), with a new token each time.
			string user = "u" + Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(url))).Substring(0, 12).ToLowerInvariant();
			return new JsonObject
			{
				["429kZQ=="] = 200,
				["1N3kqqqMLr"] = new JsonObject
				{
					["3YbkqqqMLr"] = new JsonObject { ["3Iv8qqqMLr"] = "0_0" },
					["7mFtZQ=="] = user,
					["3Iv8qqqMLr"] = Guid.NewGuid().ToString("N"),
					// No recharge on this server.
					["8GxheWVySW5mbw=="] = ""
				}
			};
		}
		if (hidden == null)
		{
			// The main screen's server time.
			return new JsonObject { ["Q2F0YQ=="] = new JsonObject { ["Uw=="] = now } };
		}
		if (hidden.StartsWith("AWVhcmVyIA==", StringComparison.Ordinal))
		{
			// The session's clock sync.
			return new JsonObject { ["IG9kZQ=="] = "cTAw", [""] = now };
		}
		// The challenge fetch gives back what was kept.
		JsonObject kept = this.Load();
		string content = (string)kept["challenge"] ?? (string)kept["upload"];
		if (content == null)
		{
			return new JsonObject { ["h29kZQ=="] = "0", ["iXNn"] = "no challenger yet" };
		}
		return new JsonObject
		{
			["h29kZQ=="] = "1jAw",
			[""] = new JsonObject { [""] = (string)kept["level"] ?? "", ["h29udGVudA=="] = content }
		};
	}

	private JsonObject Load()
	{
		return File.Exists(this.storeFile) ? JsonNode.Parse(File.ReadAllText(this.storeFile)).AsObject() : new JsonObject();
	}

	private void Save(JsonObject store)
	{
		File.WriteAllText(this.storeFile, store.ToJsonString());
	}

	public void Dispose()
	{
		this.listener.Close();
	}
}
