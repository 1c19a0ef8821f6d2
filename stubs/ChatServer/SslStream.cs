// Stand-in for the TLS stream as the SDK's ChatClient expects it from .NET Framework (not a TLS
// stream of its own): Mono's System.Net.Security.SslStream keeps Stream's BeginRead/BeginWrite,
// which let one asynchronous operation run at a time, so ChatClient's BeginWrite (made inside its
// lock while its BeginRead waits for the server) never starts and its read can never end. This
// class, in the SDK's own namespace, is the SslStream that ChatClient.cs names: the same TLS
// stream, whose BeginRead and BeginWrite are its ReadAsync and WriteAsync, which run at once.
using System;
using System.IO;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;

namespace BackEnd.Chat
{
	internal class SslStream : System.Net.Security.SslStream
	{
		public SslStream(Stream innerStream, bool leaveInnerStreamOpen, RemoteCertificateValidationCallback userCertificateValidationCallback)
			: base(innerStream, leaveInnerStreamOpen, userCertificateValidationCallback)
		{
		}

		public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback asyncCallback, object asyncState)
		{
			return Begin(ReadAsync(buffer, offset, count, CancellationToken.None), asyncCallback, asyncState);
		}

		public override int EndRead(IAsyncResult asyncResult)
		{
			return ((Task<int>)asyncResult).GetAwaiter().GetResult();
		}

		public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback asyncCallback, object asyncState)
		{
			return Begin(WriteAsync(buffer, offset, count, CancellationToken.None).ContinueWith(t => { t.GetAwaiter().GetResult(); return count; }), asyncCallback, asyncState);
		}

		public override void EndWrite(IAsyncResult asyncResult)
		{
			((Task<int>)asyncResult).GetAwaiter().GetResult();
		}

		/// <summary>The operation as an IAsyncResult carrying the caller's state; the callback runs when it ends.</summary>
		static Task<int> Begin(Task<int> operation, AsyncCallback callback, object state)
		{
			TaskCompletionSource<int> done = new TaskCompletionSource<int>(state);
			operation.ContinueWith(t => {
				if (t.IsFaulted) done.TrySetException(t.Exception.InnerExceptions);
				else if (t.IsCanceled) done.TrySetCanceled();
				else done.TrySetResult(t.Result);
				if (callback != null) callback(done.Task);
			}, TaskScheduler.Default);
			return done.Task;
		}
	}
}
