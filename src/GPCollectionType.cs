/// <summary>
/// Implicit values put GLOBAL at 0 and FRIENDS at 1, the reverse of GK_CollectionType.
/// </summary>
public enum GPCollectionType {
	GLOBAL,
	FRIENDS
}
