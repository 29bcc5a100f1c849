/*
 * Shared request state: a static cookie that Http attaches to every post, plus per-request
 * done/error flags and response bytes and headers that Messager and NetGameRequest read.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NetEngine
{
	public class Net
	{
		public static string cookie;
		public bool isDone = false;
		public bool isError = false;
		public string error;
		public byte[] data = null;
		public Dictionary<string, string> headers;

		public Net () {
			
		}
	}
}
