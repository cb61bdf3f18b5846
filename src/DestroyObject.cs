/*
 * Destroys the GameObject this component is attached to when Destroy is called.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour
{
	public void Destroy()
	{
		Object.Destroy(base.gameObject);
	}
}
