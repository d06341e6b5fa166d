
/// <summary>
/// Pairs a general head with its percent label, showing or hiding both together.
/// </summary>
class SquadPopupGeneralUIData
{
	public GeneralHeadInUI Head;
	public UILabel PercTxt;

	public void SetVisible (bool show)
	{
		Head.gameObject.SetActive (show);
		PercTxt.gameObject.SetActive (show);
	}
}
