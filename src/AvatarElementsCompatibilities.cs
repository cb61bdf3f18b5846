using UnityEngine;

/// <summary>
/// Rules for which avatar items can be worn together. The game sets none: every hair, hat,
/// glasses, whisker and shirt combine freely.
/// </summary>
public class AvatarElementsCompatibilities : MonoBehaviour
{
}
