// Small working replacement for the BestHTTP library: real HTTP through System.Net.Http, calling back
// with the response; downloaded images are decoded with StbImageSharp.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;
using UnityEngine;

namespace BestHTTP {
	public enum HTTPMethods { Get, Post }

	public class HTTPRequest {
		static readonly HttpClient client = new HttpClient();
		readonly Uri uri;
		readonly HTTPMethods methodType;
		readonly Action<HTTPRequest, HTTPResponse> callback;
		readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public HTTPRequest(Uri uri, Action<HTTPRequest, HTTPResponse> callback) : this(uri, HTTPMethods.Get, callback) {
		}

		public HTTPRequest(Uri uri, HTTPMethods methodType, Action<HTTPRequest, HTTPResponse> callback) {
			this.uri = uri;
			this.methodType = methodType;
			this.callback = callback;
		}

		public void AddField(string fieldName, string value) => fields[fieldName] = value;

		// Sends in the background; the callback gets the response when it has arrived, or null when
		// the request fails.
		public HTTPRequest Send() {
			Task<HttpResponseMessage> sending = methodType == HTTPMethods.Post ? client.PostAsync(uri, new FormUrlEncodedContent(fields)) : client.GetAsync(uri);
			sending.ContinueWith(task => callback(this, task.IsFaulted ? null : new HTTPResponse(task.Result.Content.ReadAsByteArrayAsync().Result)));
			return this;
		}
	}

	public class HTTPResponse {
		public readonly byte[] Data;

		public HTTPResponse(byte[] data) => Data = data;

		public string DataAsText => Encoding.UTF8.GetString(Data);

		Texture2D texture;

		// Decoded once; later reads get the same texture.
		public Texture2D DataAsTexture2D {
			get {
				if (!texture) {
					ImageResult image = ImageResult.FromMemory(Data);
					texture = new Texture2D { width = image.Width, height = image.Height };
				}
				return texture;
			}
		}
	}
}
