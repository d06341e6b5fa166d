/*
 * Opens the bookmark failure dialog and initializes its view after base setup.
 */
using UnityEngine;

public class BookMarkFailMediator : Mediator<BookMarkFailDialog>
{
    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        this.View.Init();
    }
}
