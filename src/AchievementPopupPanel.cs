using UnityEngine;
using I2.Loc;
using System.Collections;

// Controls the popup achievement.
public class AchievementPopupPanel : MonoBehaviour
{
    public float SecondsToClose;

    private WindowHandler _windowHandler;
    private UILabel _descriptionLabel;
    private UILabel _titleLabel;
    private UISprite _sprite;

    private PopupController _controller;
    private int _currentID;

    // Called when this script instance is being loaded.
    private void Awake()
    {
        _windowHandler = GetComponent<WindowHandler>();
        _descriptionLabel = transform.Find("DescriptionLabel").GetComponent<UILabel>();
        _titleLabel = transform.Find("TitleLabel").GetComponent<UILabel>();
        _sprite = transform.Find("MissionImage").GetComponent<UISprite>();
    }

    public void ShowPanel(string description, int newID)
    {
        _descriptionLabel.text = description;

        // Every show restarts the close timer, so an older timer cannot close a newer popup.
        _windowHandler.PlayForward(true);

        // The ID is read when the timer ends.
        _currentID = newID;

        StopCoroutine("ClosePanelCoroutine");
        StartCoroutine("ClosePanelCoroutine");
    }

    public void ShowPanel(string title, string description, string spriteName, int newID)
    {
        _titleLabel.text = title;
        _descriptionLabel.text = description;
        _sprite.spriteName = spriteName;

        _windowHandler.PlayForward(true);

        _currentID = newID;

        StopCoroutine("ClosePanelCoroutine");
        StartCoroutine("ClosePanelCoroutine");
    }

    public void SetController(PopupController controller)
    {
        _controller = controller;
    }

    private IEnumerator ClosePanelCoroutine()
    {
        // Stops if the object is deactivated first, and then the ID is not removed from the
        // controller.
        yield return new WaitForSeconds(SecondsToClose);

        _windowHandler.PlayReverse();

        // Requires SetController to have been called before the panel closes.
        _controller.RemoveIDFromList(_currentID);
    }

    /// <summary>
    /// Removes the ID without waiting; a running timer will remove it again on close.
    /// </summary>
    public void RemoveFromController()
    {
        _controller.RemoveIDFromList(_currentID);
    }

    // When the game object is destroyed.
    private void OnDestroy()
    {
        _windowHandler = null;
        _descriptionLabel = null;
        _titleLabel = null;
        _sprite = null;
        _controller = null;
    }
}
