/*
 * Shows one title and content pair on two labels, using strings carried by PlayerInfoData.
 */
using UnityEngine;

public class PlayerInfoGroupItem : MonoBehaviour{
    public UILabel lblFix;
    public UILabel lblContent;

    public void SetData(PlayerInfoData info){
        lblFix.text = info.title;
        lblContent.text = info.content;
    }

    public class PlayerInfoData{
        public string title;
        public string content;
    }
}
