/// <summary>
/// Collection scope with FRIENDS at 0 and GLOBAL at 1, the reverse of GPCollectionType.
/// </summary>
public enum GK_CollectionType {
	GLOBAL = 1,
	FRIENDS = 0
}
