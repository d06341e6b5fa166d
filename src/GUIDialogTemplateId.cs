/*
 * Dialog template identifiers, MainPage at zero through Blur at four.
 */
using UnityEngine;

public enum GUIDialogTemplateId
{
    MainPage = 0,
    PopUp,
    FadeInAndOut,
    Empty,
    Blur,
}
