/*
 * Empty debug component with no behaviour beyond an empty constructor.
 */
using UnityEngine;

public class DebugMoney : MonoBehaviour {
	
	
	
	public DebugMoney () {
		
	}
}
