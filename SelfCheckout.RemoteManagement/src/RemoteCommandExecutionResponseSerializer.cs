/*
 * Nancy serializer that the command listener uses to write results as JSON with Newtonsoft. A
 * StringEnumConverter makes enum values come out as their names rather than numbers.
 */
using Nancy;
using Nancy.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.IO;

namespace SelfCheckout.RemoteManagement {
    internal class RemoteCommandExecutionResponseSerializer : ISerializer {
        private readonly JsonSerializer serializer;

        public RemoteCommandExecutionResponseSerializer() {
            var settings = new JsonSerializerSettings();
            settings.Converters.Add(new StringEnumConverter());
            serializer = JsonSerializer.Create(settings);
        }

        /// <summary>
        /// Accepts application/json, text/json and any +json suffix type, ignoring case and any
        /// parameters after ';'. Null or empty returns false. For example,
        /// "application/problem+json; charset=utf-8" is cut to "application/problem+json", which
        /// ends with +json and yields true.
        /// </summary>
        public bool CanSerialize(string contentType) {
            if (string.IsNullOrEmpty(contentType)) {
                return false;
            }

            var mimeType = contentType.Split(';')[0];
            return mimeType.Equals("application/json", StringComparison.OrdinalIgnoreCase)
                   || mimeType.Equals("text/json", StringComparison.OrdinalIgnoreCase)
                   || mimeType.EndsWith("+json", StringComparison.OrdinalIgnoreCase);
        }

        public void Serialize<TModel>(string contentType, TModel model, Stream outputStream) {
            // The Nancy wrapper stops the disposal chain from closing the response stream. Leaving
            // the using block disposes the writer, which flushes the buffered JSON.
            using (var writer = new JsonTextWriter(new StreamWriter(new UnclosableStreamWrapper(outputStream)))) {
                this.serializer.Serialize(writer, model);
            }
        }

        /// <summary>
        /// Only the json extension is advertised.
        /// </summary>
        public IEnumerable<string> Extensions {
            get { yield return "json"; }
        }
    }
}
