/*
 * Static helpers for parenting objects and for random true/false rolls.
 */
using UnityEngine;

public class GameUtils : MonoBehaviour
{

	public static void SetParent (GameObject obj, Transform parent)
	{
		obj.transform.parent = parent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
	}

	public static bool Random ()
	{
		return UnityEngine.Random.Range (0, 2) == 0;
	}

	/// <summary>
	/// Range(0, 100) yields 0 to 99, so rate is a percentage: rate 30 is true for 30 of the 100
	/// values.
	/// </summary>
	public static bool Random (int rate)
	{
		return UnityEngine.Random.Range (0, 100) < rate;
	}
}
