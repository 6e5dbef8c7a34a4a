/*
 * Sends requests to the tax service over HTTP. Both methods sign the payload with the current
 * certificate's key, post it as an octet-stream body, and turn service errors into exceptions.
 * PostCmd serialises a command object to UTF-8 JSON, posts it to the command endpoint and
 * deserialises the JSON reply. PostXml posts prepared document bytes to the document endpoint and
 * returns the data that VerifySign outputs for the reply. A 204 response yields a default or null
 * result instead of an exception, and an error response with body text is rethrown as a new
 * WebException carrying that text.
 */
using System.Net;
using Newtonsoft.Json;
using CashRegister.Core;
using System.IO;
using System.Text;

namespace CashRegister.DFS
{
	class CWebClient : WebClient
	{
		public CWebClient() : base()
		{

		}
		public void PostCmd<S, R>(S sendData, out R rcvData)
		{
			var sendText = JsonConvert.SerializeObject(sendData);
			var byteArray = Encoding.UTF8.GetBytes(sendText);

			UniCryptException.ThrowIfError(UniCrypt.MakeFirstSign(byteArray, UniCrypt.CurrentCert.Cert, UniCrypt.CurrentCert.Key, UniCrypt.CurrentCert.Pass, out byte[] output));
			byteArray = output;

			base.Headers[HttpRequestHeader.ContentType] = @"application/octet-stream";
			byte[] rv;
			try
			{
				rv = base.UploadData(Cfg.App.ApiCmd, byteArray);

			}
			catch (WebException ex)
			{
				//коли немає чого повернути
				if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NoContent)
				{
					// A 204 maps to default(R), which is null for class reply types, so callers
					// must allow for a null reply.
					rcvData = default(R);
					return;
				}

				if (ex.Response != null)
				{
					string t;
					// Reading the error body may itself fail; that leaves t null, and the original
					// exception is then rethrown unchanged.
					try
					{
						using (var res = ex.Response.GetResponseStream())
						{
							using (var reader = new StreamReader(res, Encoding.UTF8))
							{
								t = reader.ReadToEnd();
							}
						}
					}
					catch
					{
						t = null;
					}

					// Only a non-empty body replaces the exception, and the original stays
					// available as InnerException.
					if (!string.IsNullOrEmpty(t))
						throw new WebException(t, ex);
				}

				// A bare throw keeps the original stack trace.
				throw;
			}

			sendText = Encoding.UTF8.GetString(rv);
			rcvData = JsonConvert.DeserializeObject<R>(sendText);
		}

		public void PostXml(byte[] sendData, out byte[] rcvData)
		{
			UniCryptException.ThrowIfError(UniCrypt.MakeFirstSign(sendData, UniCrypt.CurrentCert.Cert, UniCrypt.CurrentCert.Key, UniCrypt.CurrentCert.Pass, out byte[] output));
			sendData = output;
			
			base.Headers[HttpRequestHeader.ContentType] = @"application/octet-stream";
			try
			{
				byte[] rv = base.UploadData(Cfg.App.ApiDoc, sendData);
				
				rcvData = rv;
				// The raw reply is replaced by the verified output only if VerifySign succeeds; a
				// failure is raised through ThrowIfError.
				UniCryptException.ThrowIfError(UniCrypt.VerifySign(rcvData, out byte[] outsign));
				rcvData = outsign;
			}
			catch (WebException ex)
			{
				//коли немає чого повернути
				if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NoContent)
				{
					rcvData = null;
					return;
				}

				if (ex.Response != null)
				{
					string t;
					try
					{
						using (var res = ex.Response.GetResponseStream())
						{
							using (var reader = new StreamReader(res, Encoding.UTF8))
							{
								t = reader.ReadToEnd();
							}
						}
					}
					catch
					{
						t = null;
					}

					if (!string.IsNullOrEmpty(t))
						throw new WebException(t, ex);
				}
				throw;
			}
		}
	}
}
