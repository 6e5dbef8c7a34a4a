using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Castle.DynamicProxy;
using Newtonsoft.Json;

namespace Core.Networking.Rest
{
	public enum CompressionAlgorithm
	{
		None,
		GZip
	}

	public class RestCallParameters
	{
		public CompressionAlgorithm Compression { get; set; }
	}

	/// <summary>
	/// The server answered a call with an error status.
	/// </summary>
	public class RestServiceException : Exception
	{
		public RestServiceException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Parameters for the next REST call made on this thread, and only that one.
	/// </summary>
	public static class RestServiceClientNextCallParamsContext
	{
		[ThreadStatic]
		private static Action<Type, MethodInfo, RestCallParameters> nextCall;

		public static void ChangeParametersForNextCall(Action<Type, MethodInfo, RestCallParameters> configure)
		{
			nextCall += configure;
		}

		internal static RestCallParameters TakeParametersForCall(Type serviceType, MethodInfo method)
		{
			var parameters = new RestCallParameters();
			Action<Type, MethodInfo, RestCallParameters> configure = nextCall;
			nextCall = null;
			if (configure != null)
				configure(serviceType, method, parameters);
			return parameters;
		}
	}

	/// <summary>
	/// A client of a REST service described by an interface. A method named GetX, PutX, PostX or
	/// DeleteX calls {baseUrl}/X with that verb; a byte array or object argument of PUT and POST is
	/// the body (raw or JSON) and the other arguments go in the query string. A result is read as
	/// raw bytes or as JSON.
	/// </summary>
	public static class RestServiceClient
	{
		private static readonly ProxyGenerator Generator = new ProxyGenerator();

		/// <param name="interceptors">run around each call, before the HTTP request</param>
		public static T Create<T>(string baseUrl, params IInterceptor[] interceptors) where T : class
		{
			return Generator.CreateInterfaceProxyWithoutTarget<T>(
				interceptors.Concat(new IInterceptor[] { new RestCallInterceptor(typeof(T), baseUrl.TrimEnd('/')) }).ToArray());
		}

		private class RestCallInterceptor : IInterceptor
		{
			private static readonly string[] Verbs = { "Get", "Put", "Post", "Delete" };
			private readonly Type serviceType;
			private readonly string baseUrl;

			public RestCallInterceptor(Type serviceType, string baseUrl)
			{
				this.serviceType = serviceType;
				this.baseUrl = baseUrl;
			}

			public void Intercept(IInvocation invocation)
			{
				MethodInfo method = invocation.Method;
				RestCallParameters callParameters = RestServiceClientNextCallParamsContext.TakeParametersForCall(serviceType, method);
				string verb = Verbs.FirstOrDefault(v => method.Name.StartsWith(v, StringComparison.Ordinal));
				if (verb == null)
					throw new NotSupportedException("No HTTP verb in the method name " + method.Name);

				ParameterInfo[] parameters = method.GetParameters();
				object body = null;
				var query = new StringBuilder();
				for (int i = 0; i < parameters.Length; i++)
				{
					object argument = invocation.Arguments[i];
					Type type = parameters[i].ParameterType;
					if (verb != "Get" && verb != "Delete" && type != typeof(string) && !type.IsPrimitive)
					{
						body = argument;
						continue;
					}
					query.Append(query.Length == 0 ? "?" : "&").Append(parameters[i].Name).Append('=')
						.Append(Uri.EscapeDataString(Convert.ToString(argument, System.Globalization.CultureInfo.InvariantCulture) ?? ""));
				}

				var request = (HttpWebRequest)WebRequest.Create(baseUrl + "/" + method.Name.Substring(verb.Length) + query);
				request.Method = verb.ToUpperInvariant();
				if (body != null)
					WriteBody(request, body, callParameters.Compression);
				else if (request.Method != "GET")
					request.ContentLength = 0;

				try
				{
					using (var response = (HttpWebResponse)request.GetResponse())
					using (var content = new MemoryStream())
					{
						response.GetResponseStream().CopyTo(content);
						invocation.ReturnValue = ReadResult(method.ReturnType, content.ToArray());
					}
				}
				catch (WebException ex)
				{
					// Only an answer with an error status is the service's error; a failed connection stays a WebException.
					if (ex.Status != WebExceptionStatus.ProtocolError)
						throw;
					throw new RestServiceException(string.Format("{0} {1} failed: {2}", request.Method, request.RequestUri,
						((HttpWebResponse)ex.Response).StatusCode), ex);
				}
			}

			private static void WriteBody(HttpWebRequest request, object body, CompressionAlgorithm compression)
			{
				byte[] bytes = body as byte[];
				request.ContentType = bytes != null ? "application/octet-stream" : "application/json";
				if (bytes == null)
					bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
				if (compression == CompressionAlgorithm.GZip)
				{
					request.Headers[HttpRequestHeader.ContentEncoding] = "gzip";
					using (var compressed = new MemoryStream())
					{
						using (var gzip = new GZipStream(compressed, CompressionMode.Compress))
							gzip.Write(bytes, 0, bytes.Length);
						bytes = compressed.ToArray();
					}
				}
				request.ContentLength = bytes.Length;
				using (Stream stream = request.GetRequestStream())
					stream.Write(bytes, 0, bytes.Length);
			}

			private static object ReadResult(Type returnType, byte[] content)
			{
				if (returnType == typeof(void))
					return null;
				if (returnType == typeof(byte[]))
					return content;
				return JsonConvert.DeserializeObject(Encoding.UTF8.GetString(content), returnType);
			}
		}
	}
}
