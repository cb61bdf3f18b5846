using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queue of the toast popups for completed tasks and achievements. One popup shows at a time;
/// the panel calls RemoveIDFromList with the popup's id when it closes, and the next one shows.
/// </summary>
public class PopupController : MonoBehaviour
{
    public AchievementPopupPanel TaskPopupPanel;
    public AchievementPopupPanel AchievementPopupPanel;

    private class Popup
    {
        public int ID;
        public bool IsTask;
        public string Title, Description, SpriteName;
    }

    private List<Popup> _popups = new List<Popup>();
    private int _nextID;
    private int _shownID = -1;

    public void AddTask(string description)
    {
        Add(new Popup { IsTask = true, Description = description });
    }

    public void AddAchievement(string title, string description, string spriteName)
    {
        Add(new Popup { Title = title, Description = description, SpriteName = spriteName });
    }

    public void RemoveIDFromList(int id)
    {
        _popups.RemoveAll(p => p.ID == id);
        if (id == _shownID)
        {
            _shownID = -1;
        }
        ShowNext();
    }

    private void Add(Popup popup)
    {
        popup.ID = _nextID++;
        _popups.Add(popup);
        ShowNext();
    }

    private void ShowNext()
    {
        if (_shownID >= 0 || _popups.Count == 0)
        {
            return;
        }
        Popup popup = _popups[0];
        _shownID = popup.ID;
        if (popup.IsTask)
        {
            TaskPopupPanel.SetController(this);
            TaskPopupPanel.ShowPanel(popup.Description, popup.ID);
        }
        else
        {
            AchievementPopupPanel.SetController(this);
            AchievementPopupPanel.ShowPanel(popup.Title, popup.Description, popup.SpriteName, popup.ID);
        }
    }
}
