/*
 * Sets the title label to the localized generals text when the component starts.
 */
using UnityEngine;

public class GeneralTitle : MonoBehaviour 
{
    public UILabel lblGeneral;
    public UISprite sprBg;
    // Use this for initialization
    public void Start()
    {
        lblGeneral.text = DI18n.T("common.generals");
    }
}
