/*
 * Got plays the pickup particle and hides the model only while the model is active, so repeat
 * calls do nothing.
 */
using UnityEngine;

public class Prop : MonoBehaviour
{

	public GameObject model;
	public ParticleSystem particle;

	public virtual void Got ()
	{
		if (model != null && model.activeSelf)
		{
			if (particle != null)
			{
				particle.Play ();
			}
			model.SetActive (false);
		}
	}
}
