using System;

public class LoadingModule : Module {
    private bool _sceneLoaded;
    private bool _mainChromeLoaded;
    private bool _loadingAnimCompleted;

    public LoadingModule() {
    }

    private void Start() {
        AddListener(EventId.SceneSwitchAnimationDone, OnLoadingAnimCompleted);
        AddListener(EventId.MainChromeLoaded, OnMainChromeLoaded);
        AddListener(EventId.SceneSwitchDone, OnSceneLoaded);
    }

    private void Update() {
    }

    private void OnSceneLoaded(Object param) {
        _sceneLoaded = true;

        CheckLoadingComplete();
    }
    private void OnMainChromeLoaded(Object param) {
        _mainChromeLoaded = true;

        CheckLoadingComplete();
    }

    private void OnLoadingAnimCompleted(Object param) {
        _loadingAnimCompleted = true;

        CheckLoadingComplete();
    }

    /// <summary>
    /// Continues only once scene, main chrome and loading animation have all arrived, in any order.
    /// The flags are reset after continuing, so the next load waits for all three again.
    /// </summary>
    private void CheckLoadingComplete() {
        if (_sceneLoaded && _mainChromeLoaded && _loadingAnimCompleted) {
            _sceneLoaded = false;
            _mainChromeLoaded = false;
            _loadingAnimCompleted = false;
            App.GUIMgr.ContinueLoadChrome();
        }
    }
}
