/*
 * Declares private references to a dialog's root transform, its title and message texts, and
 * cancel, remind and vote buttons with their label texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateDialog : MonoBehaviour
{
    private Transform _dialog;
    private Text _title;
    private Text _message;
    private Button _cancelButton;
    private Button _remindButton;
    private Button _voteButton;
    private Text _cancelButtonText;
    private Text _remindButtonText;
    private Text _voteButtonText;
}
