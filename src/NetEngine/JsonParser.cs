/*
 * Thin wrapper around Newtonsoft JSON. ToObject swallows any parse exception, logs it and returns
 * default(T), which is null for reference types such as Resp.
 */
using UnityEngine;

namespace NetEngine
{
	internal class JsonParser
	{
		//转字符串函数
		public static string ToString(object obj)
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
		}
		//转T类型对象函数
		public static T ToObject<T>(string str)
		{
			try {
				// Any JsonConvert exception is caught below instead of reaching the caller.
				return CheckResult<T>(str);
			} catch (System.Exception ex) {
				Debug.LogError ("Json To Object Err: " + ex.Message);
				Debug.LogError ("Json To Object Err: " + ex.StackTrace);
			} 

			return default(T);
		}

		private static T CheckResult<T>(string str)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(str);
		}
	}

}
