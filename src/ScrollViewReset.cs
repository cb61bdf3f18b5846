using UnityEngine;

// Reset scroll view.
public class ScrollViewReset : MonoBehaviour
{
    public UIScrollView ScrollView;

    private float yPosition;

    private Vector3 Aux = Vector3.zero;

    void Start()
    {
        // The Y offset captured at start is restored after every reset.
        yPosition = ScrollView.transform.localPosition.y;
    }

    // Reset the contents inside the scroll view.
    public void ResetScrollView()
    {
        // ResetPosition may move the transform; only Y is put back, X and Z keep the reset result.
        ScrollView.ResetPosition();

        // restore Y position..
        Aux = ScrollView.transform.localPosition;
        Aux.y = yPosition;
        ScrollView.transform.localPosition = Aux;
    }

    private void OnDestroy()
    {
        ScrollView = null;
    }
}
