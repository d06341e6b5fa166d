/// <summary>
/// Extends the mediator lifecycle with Hide and Show visibility calls.
/// </summary>
public interface IShowHideMediator : IMediator
{
    void Hide();
    void Show();
}
