/*
 * Holds one queued request and decides what happens once its Net finishes. EndLoginNet retries
 * network errors up to three times with growing delays and otherwise parses a Resp. A Resp code of
 * 0 delivers data to a success callback, while any other code goes to a fail callback or a
 * warning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace NetEngine
{
	public class NetGameRequest
	{
		public DelegateGameDataSuccessCallBack onGameSuccess;
		public DelegateGameDataFailCallBack onGameFail;

		public DelegateHeartDataSuccessCallBack onHeartSuccess;
		public DelegateHeartDataFailCallBack onHeartFail;

		public string url = null;
		public Net net = null;
		public RequestGameMsg msgGame;

		public bool isShowLoading = true;
		/// <summary>
		/// Counts retries for this request, and it survives re-queuing because AddGameNet reuses
		/// the same object.
		/// </summary>
		private int retryCount = 0;
			
		public NetGameRequest () {
			
		}

		public IEnumerator EndLoginNet()
		{
			if (net.isError) {
				// Delays are retryCount * 3 seconds, so 3, 6 and then 9 seconds. A fourth failure
				// goes to the else branch.
				if (retryCount < 3) {
					retryCount += 1;
					Debug.Log ("retry " + retryCount);
					yield return new WaitForSeconds (retryCount * 3);

					// This runs after the wait and queues a new Net for the same message.
					Messager.Instance.AddGameNet (url, this);
				} else {
					LoadingManager.instance.HideLoading ();
					WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, net.error);
				}
			} else {
				string dataStr = NetworkFunc.GetDataFromNet (net);
				// The finished Net is dropped once its data is read.
				net = null;
				// Called whether or not this request showed the loading indicator.
				LoadingManager.instance.HideLoading ();
				Resp response = JsonParser.ToObject<Resp>(dataStr);
				// Code 0 means success. The server time is passed to DateTimeUtils before any
				// callback runs.
				if (response.code == 0) {
					DateTimeUtils.initDefaultDateTime (response.time);
					if (response.data != null) {
						if (onGameSuccess != null) {
							// JObject.ToString gives the JSON text of data. An empty string is
							// passed when data is absent.
							onGameSuccess (response.data.ToString());
						} else if (onHeartSuccess != null) {
							onHeartSuccess (response.data.ToString());
						}
					} else {
						if (onGameSuccess != null) {
							onGameSuccess (string.Empty);
						} else if (onHeartSuccess != null) {
							onHeartSuccess (string.Empty);
						}
					}
				} else {
					// The game callback wins over the heart callback. With neither set, desc is
					// shown as a warning.
					if (onGameFail != null) {
						onGameFail(response.desc);
					} else if (onHeartFail != null) {
						onHeartFail(response.desc);
					} else {
						WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, response.desc);
					}
				}

			}
		}
	}
}
