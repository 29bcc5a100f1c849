/*
 * Sends a binary POST through Unity's WWW inside a coroutine and records the outcome in the
 * inherited Net fields. isDone is false while the request runs and becomes true afterwards, which
 * is the flag that Messager polls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace NetEngine
{
	public class Http :	Net
	{
		private DateTime startTime;
		private DateTime endTime;
		private WWW req;
		public Http ()
		{
		}

		public IEnumerator DoPost (string url,byte[] postData)
		{
			isDone = false;

			startTime = DateTime.Now;

			Hashtable headers = new Hashtable ();
			headers.Add ("Content-Type", "application/octet-stream");
			headers.Add ("Accept", "*/*");
			// The static cookie is shared by every request, so setting it once affects all later
			// posts.
			if (Net.cookie != null) {
				headers.Add ("Cookie", Net.cookie);
			}

			req = new WWW (url, postData, headers);

			// Suspends the coroutine until WWW finishes, so everything below runs only after the
			// transfer ends.
			yield return req;

			endTime = DateTime.Now;

			TimeSpan time = endTime - startTime;

			Debug.Log("Time Used : " + (long)time.TotalMilliseconds);

			// A non-empty WWW error marks the request as failed, and data and headers are then
			// left unset.
			if (!string.IsNullOrEmpty (req.error)) {
				isError = true;
				error = req.error;
				isDone = true;
				Debug.LogError ("Error downloading: " + req.error);
			} else {
				data = req.bytes;
				Debug.Log ("data: " + data.Length + " " + postData.Length);
				this.headers = req.responseHeaders;
			}
			req.Dispose ();
			isDone = true;
		}
	}
}
