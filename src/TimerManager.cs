using System.Collections.Generic;

/// <summary>
/// Timers driven by Tick (Game.Update calls it each frame with the frame's time). Each timer has
/// an id; DestroyTimer(id) stops it. Callbacks get the seconds since their last call.
/// </summary>
public class TimerManager
{
    public delegate void TimerTickDelegate(float dt);
    public delegate void OnBeginTimerDelegate();
    public delegate void OnEndTimerDelegate();

    private class Timer
    {
        public int id;
        public TimerTickDelegate tick;
        public float interval;
        public float duration;
        public bool repeat;
        public OnEndTimerDelegate onEnd;
        public float sinceLastCall;
        public float total;
        public bool removed;
    }

    private static TimerManager _instance;

    private Dictionary<int, Timer> _timers = new Dictionary<int, Timer>();
    private List<Timer> _ticking = new List<Timer>();
    private int _nextId = 1;

    public static TimerManager Instance()
    {
        if (_instance == null)
        {
            _instance = new TimerManager();
        }
        return _instance;
    }

    public TimerManager()
    {
    }

    public void Init()
    {
        Clear();
    }

    public void Destroy()
    {
        Clear();
    }

    /// <summary>
    /// Calls tick once, delay seconds from now.
    /// </summary>
    public int DelayCallFunc(TimerTickDelegate tick, float delay)
    {
        Timer timer = new Timer();
        timer.tick = tick;
        timer.interval = delay;
        timer.repeat = false;
        return Add(timer);
    }

    /// <summary>
    /// Calls tick every interval seconds (every Tick when it is 0). With a duration above 0 the
    /// timer ends after that many seconds and calls onEnd; otherwise it runs until destroyed.
    /// onBegin is called as the timer starts.
    /// </summary>
    public int RepeatCallFunc(TimerTickDelegate tick, float interval, float duration = 0f,
                              OnBeginTimerDelegate onBegin = null, OnEndTimerDelegate onEnd = null)
    {
        Timer timer = new Timer();
        timer.tick = tick;
        timer.interval = interval;
        timer.duration = duration;
        timer.repeat = true;
        timer.onEnd = onEnd;
        int id = Add(timer);
        if (onBegin != null)
        {
            onBegin();
        }
        return id;
    }

    public void DestroyTimer(int id)
    {
        Timer timer;
        if (_timers.TryGetValue(id, out timer))
        {
            timer.removed = true;
            _timers.Remove(id);
        }
    }

    public void Tick(float dt)
    {
        _ticking.Clear();
        _ticking.AddRange(_timers.Values);
        foreach (Timer timer in _ticking)
        {
            if (timer.removed)
            {
                continue;
            }

            timer.sinceLastCall += dt;
            timer.total += dt;

            if (timer.sinceLastCall >= timer.interval)
            {
                float elapsed = timer.sinceLastCall;
                timer.sinceLastCall = 0f;
                if (!timer.repeat)
                {
                    DestroyTimer(timer.id);
                }
                if (timer.tick != null)
                {
                    timer.tick(elapsed);
                }
            }

            if (timer.repeat && !timer.removed && timer.duration > 0f && timer.total >= timer.duration)
            {
                DestroyTimer(timer.id);
                if (timer.onEnd != null)
                {
                    timer.onEnd();
                }
            }
        }
        _ticking.Clear();
    }

    private int Add(Timer timer)
    {
        timer.id = _nextId++;
        _timers.Add(timer.id, timer);
        return timer.id;
    }

    private void Clear()
    {
        foreach (Timer timer in _timers.Values)
        {
            timer.removed = true;
        }
        _timers.Clear();
    }
}
