/*
 * Filters chat input for local commands: only the exact text "cd:set" is handled on the client, by
 * opening the performance dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatSetting
{
    private static Dictionary<string, int> _silence;

    public static bool ChatNeedSendServer(string content)
    {
        bool isClientProcess = true;
        switch (content)
        {
            case "cd:set":
                OpenPerformanceSetView();
                break;
            default:
                isClientProcess = false;
                break;
        }
        // Inverted so that true means the text was not a local command and still has to go to the
        // server.
        return !isClientProcess;
    }

    private static void OpenPerformanceSetView()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.PerformanceTest);
    }
}
