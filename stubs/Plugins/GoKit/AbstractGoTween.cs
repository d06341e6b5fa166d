// Stand-in for GoKit's AbstractGoTween: a tween's clock, iterations, ping-pong legs, pause/play and callbacks.
using System;
using System.Collections;

public abstract class AbstractGoTween
{
    internal enum State { Running, Paused, Complete, Destroyed }

    internal State state = State.Running;
    public float duration { get; private set; }
    internal float delay { get; private set; }
    internal int iterations { get; private set; }
    internal GoLoopType loopType { get; private set; }
    internal GoEaseType easeType { get; private set; }

    // True while the tween runs a ping-pong leg backwards (end to start); during onIterationEnd it
    // still describes the leg that just ended.
    public bool isLoopingBackOnPingPong { get; private set; }

    Action<AbstractGoTween> _onBegin, _onUpdate, _onIterationEnd, _onComplete;
    float _delayLeft, _legTime;
    int _legsDone;
    bool _begun;

    internal void setup(float duration, GoTweenConfig config)
    {
        this.duration = duration;
        delay = config.delay;
        iterations = config.iterations;
        loopType = config.loopType;
        easeType = config.easeType;
        _onBegin = config.onBeginHandler;
        _onUpdate = config.onUpdateHandler;
        _onIterationEnd = config.onIterationEndHandler;
        _onComplete = config.onCompleteHandler;
        _delayLeft = delay;
    }

    internal abstract void begin();
    // Sets every property for the time t (0..duration) within the current leg.
    internal abstract void apply(float t);

    public void setOnCompleteHandler(Action<AbstractGoTween> onComplete)
    {
        _onComplete = onComplete;
    }

    public void play()
    {
        if (state == State.Paused)
        {
            state = State.Running;
        }
    }

    public void pause()
    {
        if (state == State.Running)
        {
            state = State.Paused;
        }
    }

    internal bool isDone
    {
        get { return state == State.Complete || state == State.Destroyed; }
    }

    internal void destroy()
    {
        if (!isDone)
        {
            state = State.Destroyed;
        }
    }

    // Jumps to the state the tween ends in and reports completion at once; a tween without end
    // (iterations -1) cannot complete.
    public void complete()
    {
        if (isDone || iterations < 0)
        {
            return;
        }
        start();
        isLoopingBackOnPingPong = loopType == GoLoopType.PingPong && iterations % 2 == 0;
        apply(isLoopingBackOnPingPong ? 0f : duration);
        finish();
    }

    // Ends when the tween completes or is killed.
    public IEnumerator waitForCompletion()
    {
        while (!isDone)
        {
            yield return null;
        }
    }

    void start()
    {
        if (_begun)
        {
            return;
        }
        _begun = true;
        begin();
        if (_onBegin != null)
        {
            _onBegin(this);
        }
    }

    void finish()
    {
        state = State.Complete;
        if (_onComplete != null)
        {
            _onComplete(this);
        }
    }

    internal void update(float deltaTime)
    {
        if (state != State.Running)
        {
            return;
        }
        if (_delayLeft > 0f)
        {
            _delayLeft -= deltaTime;
            if (_delayLeft > 0f)
            {
                return;
            }
            deltaTime = -_delayLeft;
            _delayLeft = 0f;
        }
        start();
        if (state != State.Running)
        {
            return;
        }

        _legTime += deltaTime;
        bool legEnded = _legTime >= duration;
        float t = legEnded ? duration : _legTime;
        apply(isLoopingBackOnPingPong ? duration - t : t);
        if (_onUpdate != null)
        {
            _onUpdate(this);
        }
        if (!legEnded || isDone)
        {
            return;
        }

        _legsDone++;
        if (_onIterationEnd != null)
        {
            _onIterationEnd(this);
        }
        if (isDone)
        {
            return;
        }
        if (iterations >= 0 && _legsDone >= iterations)
        {
            finish();
            return;
        }
        _legTime = 0f;
        if (loopType == GoLoopType.PingPong)
        {
            isLoopingBackOnPingPong = !isLoopingBackOnPingPong;
        }
    }
}
