using System.Collections;

/// <summary>
/// Waits until the player has picked up the gift box the tutorial zombie dropped
/// (PickUpZombieGiftBox).
/// </summary>
public class FTEStepZombieClicked : FTEStepBase
{
    public override IEnumerator Exec()
    {
        SetWaitEventId(EventId.PickUpZombieGiftBox);
        yield return WaitEventId();
    }
}
