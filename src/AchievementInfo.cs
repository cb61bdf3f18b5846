/*
 * Serializable pair of an achievement id and whether it was obtained; the id is fixed at
 * construction and the flag stays writable.
 */
using UnityEngine;

[System.Serializable]
public class AchievementInfo {
	
	[SerializeField]
	private string id;
	
	[SerializeField]
	private bool obtained;
	
	public AchievementInfo(string id, bool obtained) {
		this.id = id;
		this.obtained = obtained;
	}
	
	public string Id{
		get{
			return this.id;
		}
	}
	
	public bool Obtained{
		get{
			return obtained;
		}
		set{
			obtained = value;
		}
	}
}
