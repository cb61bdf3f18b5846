using UnityEngine;

/// <summary>
/// Keeps the card particles drawn above the NGUI panels after their material is swapped. This
/// build draws nothing, so there is no render queue to set again.
/// </summary>
public class SetRenderQueue : MonoBehaviour
{
    public void ReadjustRenderQueue()
    {
    }
}
