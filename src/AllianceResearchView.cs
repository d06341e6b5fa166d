/// <summary>
/// The alliance research page registered as a view; its mediator adds nothing, so it holds
/// nothing.
/// </summary>
public class AllianceResearchView : GUIView
{
}
