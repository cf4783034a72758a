// Stand-in servers: the web side on 127.0.0.1 (plain HTTP/1.1, one request a connection):
//  /sg/login_api.php  the Starfall web login page (GodlikeLoginUI): a form; signing in sends the web view to
//                     "uniwebview://setlogininfo?accountId=..&username=..&token=.." (how the page tells the game)
//  /sg/token.php      the token check: {"TOKEN":"SUCCESS"} for a token it gave, once; "EXPIRED" after; else "FAILED"
//  /echo...           answers what it got (method, path, query, form) as JSON, for HTTPHandler.Get/Post
//  /closegame         the close-game page (SERVER_LOGIN's end_popup_web_view_url): its form's answer quit or cancel sends
//                     the web view to "uniwebview://quit" or "uniwebview://cancel"; anything else shows it again
//  /.._payment/google_verify...php, apple_verify...php   the receipt check of a store purchase (UMGooglePurchase: seq,
//                     orderId, productId, purchaseToken; UMIosPurchase: seq, receipt, the store's base64 JSON of its paid
//                     transactions): like the store it answers unpaid unless a test marked the product's receipt paid
//                     (StandInServer.TestSetReceiptPaid); a paid transaction (seq) gets its product (ShopCommands.GivePurchased)
//  anything else      a file of the patch folder (connectinfo, patch info, bundles), GET only
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	public sealed class WebSide
	{
		const string SessionCookie = "sg_session";

		readonly StandInServer _server;
		readonly string _patchFolder;
		TcpListener _listener;

		// Starfall tokens given out: token → username, and whether its check was made
		readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();
		readonly HashSet<string> _checkedTokens = new HashSet<string>();
		// signed-in web sessions (cookie) → username
		readonly Dictionary<string, string> _webSessions = new Dictionary<string, string>();
		// the store products whose receipts a test marked paid
		readonly HashSet<string> _paidReceipts = new HashSet<string>();

		public WebSide(StandInServer server, string patchFolder)
		{
			_server = server;
			_patchFolder = patchFolder;
		}

		public int Start(int port)
		{
			_listener = new TcpListener(IPAddress.Loopback, port);
			_listener.Start();
			Thread thread = new Thread(AcceptLoop);
			thread.IsBackground = true;
			thread.Name = "http accept";
			thread.Start();
			return ((IPEndPoint)_listener.LocalEndpoint).Port;
		}

		public void Stop()
		{
			if (_listener != null)
			{
				_listener.Stop();
			}
		}

		void AcceptLoop()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = _listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;     // stopped
				}
				ThreadPool.QueueUserWorkItem(_ => Serve(client));
			}
		}

		sealed class HttpRequest
		{
			public string Method;
			public string Path;
			public Dictionary<string, string> Query = new Dictionary<string, string>();
			public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			public string Body = string.Empty;
		}

		sealed class HttpAnswer
		{
			public int Status = 200;
			public string ContentType = "text/plain; charset=utf-8";
			public byte[] Body = new byte[0];
			public List<string> Headers = new List<string>();
		}

		void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					NetworkStream stream = client.GetStream();
					HttpRequest request = Read(stream);
					if (request == null)
					{
						return;
					}
					HttpAnswer answer = Answer(request);
					_server.Write("http", request.Method + " " + request.Path + " -> " + answer.Status);
					Write(stream, answer);
				}
				catch (Exception e)
				{
					if (!(e is IOException))
					{
						_server.Write("http", "failed: " + e);
					}
				}
			}
		}

		static HttpRequest Read(Stream stream)
		{
			// header lines up to the empty line, then Content-Length bytes of body
			List<byte> head = new List<byte>();
			while (true)
			{
				int b = stream.ReadByte();
				if (b < 0)
				{
					return null;
				}
				head.Add((byte)b);
				int n = head.Count;
				if (n >= 4 && head[n - 4] == '\r' && head[n - 3] == '\n' && head[n - 2] == '\r' && head[n - 1] == '\n')
				{
					break;
				}
			}
			string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
			string[] first = lines[0].Split(' ');
			if (first.Length < 2)
			{
				return null;
			}

			HttpRequest request = new HttpRequest();
			request.Method = first[0];
			string target = first[1];
			if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				target = new Uri(target).PathAndQuery;     // a request written for a proxy
			}
			int queryStart = target.IndexOf('?');
			request.Path = Uri.UnescapeDataString(queryStart < 0 ? target : target.Substring(0, queryStart));
			if (queryStart >= 0)
			{
				ReadForm(target.Substring(queryStart + 1), request.Query);
			}
			for (int i = 1; i < lines.Length; i++)
			{
				int colon = lines[i].IndexOf(':');
				if (colon > 0)
				{
					request.Headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
				}
			}

			string length;
			if (request.Headers.TryGetValue("Content-Length", out length) && int.Parse(length) > 0)
			{
				byte[] body = new byte[int.Parse(length)];
				stream.ReadExactly(body, 0, body.Length);
				request.Body = Encoding.UTF8.GetString(body);
			}
			return request;
		}

		static void ReadForm(string text, Dictionary<string, string> into)
		{
			foreach (string pair in text.Split('&'))
			{
				if (pair.Length == 0)
				{
					continue;
				}
				int eq = pair.IndexOf('=');
				string key = (eq < 0) ? pair : pair.Substring(0, eq);
				string value = (eq < 0) ? string.Empty : pair.Substring(eq + 1);
				into[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
			}
		}

		static void Write(Stream stream, HttpAnswer answer)
		{
			StringBuilder head = new StringBuilder();
			head.Append("HTTP/1.1 ").Append(answer.Status).Append(' ').Append(Reason(answer.Status)).Append("\r\n");
			head.Append("Content-Type: ").Append(answer.ContentType).Append("\r\n");
			head.Append("Content-Length: ").Append(answer.Body.Length).Append("\r\n");
			foreach (string header in answer.Headers)
			{
				head.Append(header).Append("\r\n");
			}
			head.Append("Connection: close\r\n\r\n");
			byte[] bytes = Encoding.ASCII.GetBytes(head.ToString());
			stream.Write(bytes, 0, bytes.Length);
			stream.Write(answer.Body, 0, answer.Body.Length);
			stream.Flush();
		}

		static string Reason(int status)
		{
			switch (status)
			{
				case 200: return "OK";
				case 302: return "Found";
				case 404: return "Not Found";
				default: return "Error";
			}
		}

		HttpAnswer Answer(HttpRequest request)
		{
			if (request.Path == "/echo" || request.Path.StartsWith("/echo/", StringComparison.Ordinal))
			{
				return Echo(request);
			}
			if (request.Path == "/closegame")
			{
				return CloseGamePage(request);
			}
			if (request.Path.EndsWith("/sg/login_api.php", StringComparison.Ordinal))
			{
				return LoginPage(request);
			}
			if (request.Path.EndsWith("/sg/token.php", StringComparison.Ordinal))
			{
				return TokenCheck(request);
			}
			if (request.Path.EndsWith(".php", StringComparison.Ordinal) && (request.Path.Contains("/google_verify") || request.Path.Contains("/apple_verify")))
			{
				return ReceiptCheck(request);
			}
			return PatchFile(request);
		}

		static HttpAnswer Echo(HttpRequest request)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			string contentType;
			if (request.Headers.TryGetValue("Content-Type", out contentType) && contentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
			{
				ReadForm(request.Body, form);
			}
			JObject echo = new JObject();
			echo["method"] = request.Method;
			echo["path"] = request.Path;
			echo["query"] = JObject.FromObject(request.Query);
			echo["form"] = JObject.FromObject(form);
			echo["body"] = request.Body;
			return Text(200, "application/json; charset=utf-8", echo.ToString(Formatting.None));
		}

		static HttpAnswer CloseGamePage(HttpRequest request)
		{
			string answer;
			if (request.Query.TryGetValue("answer", out answer) && (answer == "quit" || answer == "cancel"))
			{
				HttpAnswer told = new HttpAnswer();
				told.Status = 302;
				told.Headers.Add("Location: uniwebview://" + answer);
				return told;
			}
			return Text(200, "text/html; charset=utf-8", "<html><body><h1>게임 종료</h1><p>게임을 종료하시겠습니까?</p>"
				+ "<form action=\"closegame\" method=\"get\">"
				+ "<input type=\"submit\" name=\"answer\" value=\"quit\"/> quit: 종료 <input type=\"submit\" name=\"answer\" value=\"cancel\"/> cancel: 취소"
				+ "</form></body></html>");
		}

		HttpAnswer LoginPage(HttpRequest request)
		{
			JObject web;
			lock (_server.Account)
			{
				web = _server.Account.Get<JObject>("starfall", new JObject());
			}
			string username;
			string password;
			if (request.Query.TryGetValue("username", out username) && request.Query.TryGetValue("password", out password))
			{
				// the form sent: sign in
				if (username == (string)web["username"] && password == (string)web["password"])
				{
					string session = Guid.NewGuid().ToString("N");
					lock (_webSessions)
					{
						_webSessions[session] = username;
					}
					HttpAnswer signedIn = SendToGame(web, username);
					signedIn.Headers.Add("Set-Cookie: " + SessionCookie + "=" + session + "; Path=/");
					return signedIn;
				}
				return Text(200, "text/html; charset=utf-8", Page("Wrong username or password."));
			}

			// signed in before (the web view keeps its cookies until the game cleans them)
			string cookie;
			if (request.Headers.TryGetValue("Cookie", out cookie))
			{
				foreach (string part in cookie.Split(';'))
				{
					string[] pair = part.Trim().Split(new[] { '=' }, 2);
					string known;
					if (pair.Length == 2 && pair[0] == SessionCookie)
					{
						lock (_webSessions)
						{
							if (!_webSessions.TryGetValue(pair[1], out known))
							{
								continue;
							}
						}
						return SendToGame(web, known);
					}
				}
			}
			return Text(200, "text/html; charset=utf-8", Page(string.Empty));
		}

		/// <summary> a new token for the user, and the page's call of the game: a redirect to the uniwebview scheme </summary>
		HttpAnswer SendToGame(JObject web, string username)
		{
			string token = Guid.NewGuid().ToString("N");
			lock (_tokens)
			{
				_tokens[token] = username;
			}
			HttpAnswer answer = new HttpAnswer();
			answer.Status = 302;
			answer.Headers.Add("Location: uniwebview://setlogininfo?accountId=" + (int)web["account_id"]
				+ "&username=" + Uri.EscapeDataString(username) + "&token=" + token);
			return answer;
		}

		static string Page(string message)
		{
			return "<html><body><h1>STARFALL</h1><p>" + WebUtility.HtmlEncode(message) + "</p>"
				+ "<form action=\"login_api.php\" method=\"get\">"
				+ "<input name=\"username\"/><input name=\"password\" type=\"password\"/><input type=\"submit\" value=\"Login\"/>"
				+ "</form></body></html>";
		}

		HttpAnswer TokenCheck(HttpRequest request)
		{
			string token;
			string username;
			string state = "FAILED";
			request.Query.TryGetValue("token", out token);
			request.Query.TryGetValue("username", out username);
			lock (_tokens)
			{
				string owner;
				if (token != null && _tokens.TryGetValue(token, out owner) && owner == username)
				{
					state = _checkedTokens.Add(token) ? "SUCCESS" : "EXPIRED";
				}
			}
			JObject answer = new JObject();
			answer["TOKEN"] = state;
			return Text(200, "application/json; charset=utf-8", answer.ToString(Formatting.None));
		}

		internal void SetReceiptPaid(string productId, bool isPaid)
		{
			lock (_paidReceipts)
			{
				if (isPaid)
				{
					_paidReceipts.Add(productId);
				}
				else
				{
					_paidReceipts.Remove(productId);
				}
			}
		}

		HttpAnswer ReceiptCheck(HttpRequest request)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			ReadForm(request.Body, form);
			List<string> products = new List<string>();
			string value;
			if (form.TryGetValue("productId", out value))
			{
				products.Add(value);
			}
			if (form.TryGetValue("receipt", out value))
			{
				foreach (JToken bought in JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(value)))["in_app"])
				{
					products.Add((string)bought["product_id"]);
				}
			}
			bool paid;
			lock (_paidReceipts)
			{
				paid = products.Exists(_paidReceipts.Contains);
			}
			int seq;
			bool given = paid && form.TryGetValue("seq", out value) && int.TryParse(value, out seq) && ShopCommands.GivePurchased(_server, seq) > 0;
			JObject answer = new JObject();
			answer["result"] = given ? "PAID" : "UNPAID";
			return Text(200, "application/json; charset=utf-8", answer.ToString(Formatting.None));
		}

		HttpAnswer PatchFile(HttpRequest request)
		{
			string root = Path.GetFullPath(_patchFolder);
			string file = Path.GetFullPath(Path.Combine(root, request.Path.TrimStart('/')));
			if (request.Method != "GET" || !file.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !File.Exists(file))
			{
				return Text(404, "text/plain; charset=utf-8", "not found: " + request.Path);
			}
			HttpAnswer answer = new HttpAnswer();
			answer.ContentType = "application/octet-stream";
			answer.Body = File.ReadAllBytes(file);
			return answer;
		}

		static HttpAnswer Text(int status, string contentType, string text)
		{
			HttpAnswer answer = new HttpAnswer();
			answer.Status = status;
			answer.ContentType = contentType;
			answer.Body = Encoding.UTF8.GetBytes(text);
			return answer;
		}
	}
}
