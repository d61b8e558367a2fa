// Stand-in for UnityEngine.WWW (Unity engine): real HTTP through HttpClient. The game's URLs are hidden or
// blank, so the setting GAME_SERVER_URL (an environment variable, see the README) sends every request to
// the game-server stand-in on this machine; the URL as the code has it goes along in the X-Game-Url header,
// and a header whose name is blank (a hidden literal) goes as X-Game-Header.
// The request completes when it is made; a coroutine that yields it goes on at the next frame, as no request
// is done within the frame that makes it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public sealed class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public readonly string url;
		public string error;
		public string text = "";
		public byte[] bytes = new byte[0];

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : base(WWW.UntilNextFrame())
		{
			this.url = url;
			try
			{
				if (url.StartsWith("file://"))
				{
					this.bytes = File.ReadAllBytes(url.Substring(7));
				}
				else
				{
					this.Send(postData, headers);
				}
				this.text = Encoding.UTF8.GetString(this.bytes);
			}
			catch (Exception e)
			{
				this.error = e.Message;
			}
		}

		private static Func<bool> UntilNextFrame()
		{
			int frame = Engine.FrameCount;
			return () => Engine.FrameCount <= frame;
		}

		public bool isDone
		{
			get { return true; }
		}

		private void Send(byte[] postData, Dictionary<string, string> headers)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, string.IsNullOrEmpty(server) ? this.url : server);
			request.Headers.TryAddWithoutValidation("X-Game-Url", Uri.EscapeDataString(this.url));
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
			}
			if (headers != null)
			{
				foreach (KeyValuePair<string, string> header in headers)
				{
					request.Headers.TryAddWithoutValidation(header.Key == "" ? "X-Game-Header" : header.Key, header.Value);
				}
			}
			HttpResponseMessage response = WWW.client.Send(request);
			this.bytes = response.Content.ReadAsByteArrayAsync().Result;
			if (!response.IsSuccessStatusCode)
			{
				this.error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
		}

		public void Dispose()
		{
		}
	}
}
