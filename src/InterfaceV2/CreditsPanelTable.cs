/*
 * Holds a list of objects and caches the UITable on the same GameObject at Start.
 */
using UnityEngine;

namespace InterfaceV2
{
	public class CreditsPanelTable : MonoBehaviour
	{
		public GameObject[] objectsToHide;

		private UITable table;

		private void Start()
		{
			table = base.gameObject.GetComponent<UITable>();
		}
	}
}
