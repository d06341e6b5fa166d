/*
 * Stores a chat message and its share infos, and records how many lines the text wraps to on a
 * shared label.
 */
using System.Collections.Generic;

public class SimpleMsgVO {
    public string msg;
    public List<ShareInfo> shareInfos;

    public int lines = 1;
    public SimpleMsgVO(string msg, List<ShareInfo> _infos){
        this.msg = msg;
        shareInfos = _infos;
        string _printedTxt;
        ChatUtil.simpleMsgLable.Wrap(msg, out _printedTxt);
        lines = (_printedTxt.Split('\n')).Length;
    }

}
