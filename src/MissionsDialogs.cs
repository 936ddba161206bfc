using System;
using UnityEngine;

/// <summary>
/// Plays a story dialog: its lines come from the text asset Missions/Dialogs/{en|ru}/MISSION_DIALOG
/// (one line a line) and are shown by DialogViewer.
/// </summary>
public static class MissionsDialogs
{
    const string DialogsPath = "Missions/Dialogs/";
    const float SecondsPerLine = 3f;

    /// <summary>
    /// onEnd runs when the dialog has been shown; pause holds the game while it shows.
    /// </summary>
    public static void PlayDialog(int mission, int dialog, Action onEnd = null, bool pause = false)
    {
        TextAsset asset = Resources.Load<TextAsset>(DialogsPath + (StaticData.RUL ? "ru/" : "en/") + mission + "_" + dialog);
        string[] lines = asset.text.Trim().Split('\n');

        if (onEnd != null)
        {
            Action handler = null;
            handler = () =>
            {
                DialogViewer.I.OnDialogWasShown -= handler;
                onEnd();
            };
            DialogViewer.I.OnDialogWasShown += handler;
        }

        DialogViewer.I.ManualShow(lines, pause, lines.Length * SecondsPerLine);
    }
}
