// Stand-in for the server SDK service's chat server (not the server itself): a TCP server on
// 127.0.0.1 that speaks TLS 1.0 with a self-signed certificate made at its start, and the frames
// and messages of 001_BackEnd's Message, ProtocolEncoder and ChatClient. A client signs in with its
// SDK access token (the user and nickname come from the SDK stand-in's store) into one of the
// store's chat channels. Chat goes to every session in the channel, the sender's too; a whisper goes
// to the sessions of the named nickname and back to its sender; joins and leaves go to the others
// in the channel. A player banned in the store's "chat"."bans" gets BannedChat for each line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using BackEnd.Util;
using LitJson;

namespace BackEnd.Chat
{
	internal static class ChatServer
	{
		class Session
		{
			public SessionId id;
			public string nick, channel, gamerInDate;
			public SessionId channelId;
			public TcpClient socket;
			public System.Net.Security.SslStream stream;
		}

		static readonly object Lock = new object();
		static readonly List<Session> sessions = new List<Session>();
		static readonly Dictionary<string, SessionId> channelIds = new Dictionary<string, SessionId>();
		// User session ids start where the well-known ids end.
		static uint nextId = (uint)SessionId.WellKnownIdEnd;
		static TcpListener listener;
		static X509Certificate2 certificate;

		/// <summary>The port it listens on, 0 when it is not running.</summary>
		public static int Port { get; private set; }

		/// <summary>Starts the server once (later calls give the same port) and returns its port.</summary>
		public static int Start()
		{
			lock (Lock)
			{
				if (listener != null) return Port;
				if (certificate == null) certificate = MakeCertificate();
				listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				Port = ((IPEndPoint)listener.LocalEndpoint).Port;
				new Thread(Accept) { IsBackground = true, Name = "chat server" }.Start(listener);
				return Port;
			}
		}

		/// <summary>Stops listening and closes every session.</summary>
		public static void Stop()
		{
			lock (Lock)
			{
				if (listener == null) return;
				listener.Stop();
				listener = null;
				Port = 0;
				foreach (Session s in sessions) s.socket.Close();
			}
		}

		/// <summary>How many sessions are in the channel now.</summary>
		public static int Count(string uuid)
		{
			lock (Lock) return sessions.Count(s => s.channel == uuid);
		}

		static void Accept(object state)
		{
			TcpListener l = (TcpListener)state;
			while (true)
			{
				TcpClient c;
				try { c = l.AcceptTcpClient(); }
				catch (Exception) { return; }
				new Thread(Serve) { IsBackground = true, Name = "chat session" }.Start(c);
			}
		}

		/// <summary>One connection: the TLS handshake, then its messages until it closes.</summary>
		static void Serve(object state)
		{
			Session s = new Session { socket = (TcpClient)state };
			try
			{
				s.stream = new System.Net.Security.SslStream(s.socket.GetStream(), false);
				s.stream.AuthenticateAsServer(certificate, false, SslProtocols.Tls, false);
				Message msg;
				while ((msg = ReadFrame(s.stream)) != null)
				{
					InternalProtocol p = msg.ReadInternalProtocol();
					if (s.channel == null && p == InternalProtocol.C2S_Authenticate)
					{
						if (!Authenticate(s, msg)) break;
					}
					else if (s.channel != null && p == InternalProtocol.C2S_Message) Receive(s, msg);
					else
					{
						Shutdown(s, ErrorCode.InvalidMessage, "unexpected message " + p);
						break;
					}
				}
			}
			// A connection that breaks ends here, and what broke it goes to the log.
			catch (Exception e) { UnityEngine.Debug.LogError("[chat server] " + e); }
			finally
			{
				Leave(s);
				s.socket.Close();
			}
		}

		/// <summary>[uint32 length][payload], or null when the connection ends or the length is out of range.</summary>
		static Message ReadFrame(Stream stream)
		{
			byte[] head = ReadBytes(stream, Config.PayloadLengthSize);
			if (head == null) return null;
			uint length = BitConverter.ToUInt32(head, 0);
			if (length == 0 || length > Config.MaxPayloadLength) return null;
			byte[] payload = ReadBytes(stream, (int)length);
			return payload == null ? null : new Message(payload, 0, payload.Length);
		}

		static byte[] ReadBytes(Stream stream, int count)
		{
			byte[] data = new byte[count];
			for (int got = 0; got < count; )
			{
				int n = stream.Read(data, got, count - got);
				if (n <= 0) return null;
				got += n;
			}
			return data;
		}

		/// <summary>C2S_Authenticate: the access token names the signed-in user, whose nickname the
		/// channel shows; the signature is the one the SDK makes; the channel is one of the store's.</summary>
		static bool Authenticate(Session s, Message msg)
		{
			uint version = msg.ReadUInt32();
			ChannelType type = msg.ReadChannelType();
			string uuid = msg.ReadString();
			msg.ReadString(); // client app id
			string token = msg.ReadString();
			string os = msg.ReadString();
			string device = msg.ReadString();
			msg.ReadString(); // client date
			string signature = msg.ReadString();

			if (version != Config.InternalProtocolVersion)
				return Shutdown(s, ErrorCode.AuthenticationFailed, "protocol version " + version + " is not " + Config.InternalProtocolVersion);
			string sign = OAUTH.GenerateSignature(ServerNetWork.GetInstance().AppSignatureKey, Value.URLS.CHAT_METHOD_NAME, Value.URLS.CHAT_REQUEST_URL, os, device);
			if (signature != sign)
				return Shutdown(s, ErrorCode.AuthenticationFailed, "the signature does not match");
			JsonData user;
			bool known;
			lock (BackendStore.Lock)
			{
				user = BackendStore.Child(BackendStore.Data, "users", true).Cast<JsonData>()
					.FirstOrDefault(u => !string.IsNullOrEmpty(token) && Str(u, "accessToken") == token);
				known = ServerNetWork.Channels(type == ChannelType.Guild ? "guildChannels" : "channels").Cast<JsonData>().Any(c => Str(c, "uuid") == uuid);
			}
			if (user == null)
				return Shutdown(s, ErrorCode.AuthenticationFailed, "the access token is not signed in");
			if (string.IsNullOrEmpty(Str(user, "nickname")))
				return Shutdown(s, ErrorCode.AuthenticationFailed, "the user has no nickname");
			if (!known)
				return Shutdown(s, ErrorCode.InvalidOperation, "no channel " + uuid);

			lock (Lock)
			{
				if (!channelIds.TryGetValue(uuid, out s.channelId))
					channelIds[uuid] = s.channelId = (SessionId)nextId++;
				s.id = (SessionId)nextId++;
				s.nick = Str(user, "nickname");
				s.gamerInDate = Str(user, "inDate");
				s.channel = uuid;
				List<Session> others = sessions.Where(o => o.channel == uuid).ToList();

				Message env = Begin(InternalProtocol.NotifyEnvironment);
				env.Write(s.nick);
				env.Write(s.id);
				env.Write(s.channelId);
				Send(s, env);

				Message list = Begin(InternalProtocol.SessionListInChannel);
				list.Write((short)(others.Count + 1));
				foreach (Session o in others.Concat(new[] { s }))
				{
					list.Write(o.nick);
					list.Write(o.id);
				}
				Send(s, list);

				Message joined = Begin(InternalProtocol.SessionJoinedChannel);
				joined.Write(s.nick);
				joined.Write(s.id);
				joined.Write(s.channelId);
				foreach (Session o in others) Send(o, joined);

				sessions.Add(s);
			}
			return true;
		}

		/// <summary>C2S_Message: chat to the channel, or a whisper to a nickname.</summary>
		static void Receive(Session s, Message msg)
		{
			ContentProtocol content = msg.ReadContentProtocol();
			if (content == ContentProtocol.Chat)
			{
				string text = msg.ReadString();
				if (IsBanned(s))
				{
					Failed(s, ErrorCode.OperationFailed_Category_Chat, ErrorCode.BannedChat, "the chat is banned");
					return;
				}
				Message relay = Begin(InternalProtocol.Relay);
				relay.Write(s.id);
				relay.Write(ContentProtocol.Chat);
				relay.Write(text);
				lock (Lock)
					foreach (Session o in sessions.Where(o => o.channel == s.channel).ToList()) Send(o, relay);
			}
			else if (content == ContentProtocol.Whisper)
			{
				string to = msg.ReadString();
				string text = msg.ReadString();
				if (IsBanned(s))
				{
					Failed(s, ErrorCode.OperationFailed_Category_Whisper, ErrorCode.BannedChat, "the chat is banned");
					return;
				}
				lock (Lock)
				{
					List<Session> targets = sessions.Where(o => o.nick == to).ToList();
					if (targets.Count == 0)
					{
						Failed(s, ErrorCode.OperationFailed_Category_Whisper, ErrorCode.InvalidSession, to + " is not in chat");
						return;
					}
					if (!targets.Contains(s)) targets.Add(s);
					Message relay = Begin(InternalProtocol.Relay);
					relay.Write(s.id);
					relay.Write(ContentProtocol.Whisper);
					relay.Write(s.nick);
					relay.Write(to);
					relay.Write(text);
					foreach (Session o in targets) Send(o, relay);
				}
			}
		}

		static bool IsBanned(Session s)
		{
			lock (BackendStore.Lock)
				return BackendStore.Child(BackendStore.Child(BackendStore.Data, "chat", false), "bans", true).Cast<JsonData>()
					.Any(b => Str(b, "gamerInDate") == s.gamerInDate);
		}

		static string Str(JsonData o, string key)
		{
			return o.ContainsKey(key) && o[key] != null && o[key].IsString ? (string)o[key] : null;
		}

		static void Leave(Session s)
		{
			lock (Lock)
			{
				if (!sessions.Remove(s)) return;
				Message left = Begin(InternalProtocol.SessionLeaveChannel);
				left.Write(s.nick);
				left.Write(s.id);
				left.Write(s.channelId);
				foreach (Session o in sessions.Where(o => o.channel == s.channel).ToList()) Send(o, left);
			}
		}

		/// <summary>S2C_Shutdown: the client closes the connection with this reason. Returns false.</summary>
		static bool Shutdown(Session s, ErrorCode detail, string text)
		{
			UnityEngine.Debug.Log("[chat server] " + detail + ": " + text);
			Message m = Begin(InternalProtocol.Shutdown);
			m.Write((ushort)detail);
			m.Write(text);
			Send(s, m);
			return false;
		}

		/// <summary>S2C_OperationFailed: a chat or whisper that was refused.</summary>
		static void Failed(Session s, ErrorCode category, ErrorCode detail, string text)
		{
			Message m = Begin(InternalProtocol.OperationFailed);
			m.Write((ushort)category);
			m.Write((ushort)detail);
			m.Write(text);
			Send(s, m);
		}

		static Message Begin(InternalProtocol p)
		{
			Message m = new Message();
			m.Write(p);
			return m;
		}

		/// <summary>Sends one frame; a session whose connection is gone is left to its own thread to end.</summary>
		static void Send(Session s, Message m)
		{
			ArraySegment<byte> frame = ProtocolEncoder.AddPayloadLength(m).Data;
			try
			{
				lock (s) s.stream.Write(frame.Array, frame.Offset, frame.Count);
			}
			catch (Exception) { }
		}

		/// <summary>A self-signed RSA certificate for "talrobex" (the name the client asks for), with its key.
		/// Mono's TLS hands the key to BoringSSL as DER integers written from its exported values as they are,
		/// and Mono pads those with zero bytes to a fixed length; BoringSSL refuses an integer led by a zero
		/// byte it does not need, and the handshake fails, so a key with a zero-led value is made again.</summary>
		static X509Certificate2 MakeCertificate()
		{
			RSACryptoServiceProvider rsa;
			RSAParameters p;
			do
			{
				rsa = new RSACryptoServiceProvider(2048);
				p = rsa.ExportParameters(true);
			}
			while (new[] { p.D, p.P, p.Q, p.DP, p.DQ, p.InverseQ }.Any(v => v[0] == 0));
			byte[] sha256Rsa = Der(0x30, Leaf(6, 0x2a, 0x86, 0x48, 0x86, 0xf7, 0x0d, 1, 1, 11), Leaf(5));
			byte[] name = Der(0x30, Der(0x31, Der(0x30, Leaf(6, 0x55, 4, 3), Leaf(0x0c, Encoding.UTF8.GetBytes("talrobex")))));
			byte[] key = Der(0x30, Der(0x30, Leaf(6, 0x2a, 0x86, 0x48, 0x86, 0xf7, 0x0d, 1, 1, 1), Leaf(5)),
				Der(3, new byte[] { 0 }, Der(0x30, Integer(p.Modulus), Integer(p.Exponent))));
			byte[] tbs = Der(0x30, Der(0xa0, Integer(new byte[] { 2 })), Integer(new byte[] { 1 }), sha256Rsa, name,
				Der(0x30, Time(DateTime.UtcNow.AddDays(-1)), Time(DateTime.UtcNow.AddYears(1))), name, key);
			byte[] signature = rsa.SignData(tbs, CryptoConfig.MapNameToOID("SHA256"));
			return new X509Certificate2(Der(0x30, tbs, sha256Rsa, Der(3, new byte[] { 0 }, signature))).CopyWithPrivateKey(rsa);
		}

		/// <summary>A DER element: tag, length, then the parts one after another.</summary>
		static byte[] Der(int tag, params byte[][] parts)
		{
			byte[] body = parts.SelectMany(x => x).ToArray();
			List<byte> length = new List<byte>();
			for (int n = body.Length; n > 0; n >>= 8) length.Insert(0, (byte)n);
			if (body.Length < 0x80) length = new List<byte> { (byte)body.Length };
			else length.Insert(0, (byte)(0x80 | length.Count));
			return new[] { (byte)tag }.Concat(length).Concat(body).ToArray();
		}

		static byte[] Leaf(int tag, params byte[] body) { return Der(tag, new[] { body }); }

		/// <summary>A positive INTEGER from big-endian bytes.</summary>
		static byte[] Integer(byte[] value)
		{
			return Der(2, (value[0] & 0x80) != 0 ? new byte[] { 0 } : new byte[0], value);
		}

		static byte[] Time(DateTime t) { return Leaf(0x17, Encoding.ASCII.GetBytes(t.ToString("yyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture) + "Z")); }
	}
}
