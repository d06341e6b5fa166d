/// <summary>
/// The alliance shop page registered as a view; its mediator adds nothing, so it holds nothing.
/// </summary>
public class AllianceStoreView : GUIView
{
}
