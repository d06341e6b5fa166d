using System.Collections.Generic;

/// <summary>
/// Covers the screen with the cloud mask on StartGlobalCloudMask and uncovers it when one of the
/// argument's uncover events arrives and its predicate, if any, accepts that event's param.
/// </summary>
public class GlobalCloudMaskMediator : Mediator<GlobalCloudMask>
{
    List<CloudMaskArg> _pendingArgs = new List<CloudMaskArg>();
    // The mask runs the callbacks of its first caller only: a switch asked for while one is under
    // way waits for it to end.
    List<CloudMaskArg> _queuedArgs = new List<CloudMaskArg>();

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.StartGlobalCloudMask, OnStartMask);
    }

    void OnStartMask(object param)
    {
        CloudMaskArg arg = param as CloudMaskArg;
        if (arg == null)
        {
            return;
        }
        if (_pendingArgs.Count > 0)
        {
            _queuedArgs.Add(arg);
            return;
        }
        _pendingArgs.Add(arg);
        foreach (var eventId in arg.uncoverEventIds)
        {
            if (!HasListener(eventId))
            {
                var id = eventId;
                AddListener(id, p => OnUncoverEvent(id, p));
            }
        }
        View.StartMask(arg);
    }

    void OnUncoverEvent(EventId eventId, object param)
    {
        // Each matching argument ends one mask count; the others keep waiting for their events.
        for (int i = 0; i < _pendingArgs.Count; )
        {
            var arg = _pendingArgs[i];
            if (arg.uncoverEventIds.Contains(eventId) && (arg.uncoverPredicate == null || arg.uncoverPredicate(param)))
            {
                _pendingArgs.RemoveAt(i);
                View.EndMask();
            }
            else
            {
                i++;
            }
        }
        // An uncover event that no pending argument waits for any more stops being listened to.
        bool stillWanted = false;
        foreach (var arg in _pendingArgs)
        {
            if (arg.uncoverEventIds.Contains(eventId))
            {
                stillWanted = true;
                break;
            }
        }
        if (!stillWanted && HasListener(eventId))
        {
            RmListener(eventId);
        }
        if (_pendingArgs.Count == 0 && _queuedArgs.Count > 0)
        {
            var next = _queuedArgs[0];
            _queuedArgs.RemoveAt(0);
            OnStartMask(next);
        }
    }
}
