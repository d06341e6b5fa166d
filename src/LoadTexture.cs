using UnityEngine;

/// <summary>
/// A texture widget that loads its texture by name: setting spriteName loads the Texture2D of
/// that name through ResMgr (unloading the one it held) and shows defaultTexture until it
/// arrives, or when there is no such texture.
/// </summary>
public class LoadTexture : UITexture
{
    public Texture defaultTexture;
    /// <summary>
    /// Drawn clipped to a circle (for head portraits).
    /// </summary>
    public bool circled;

    [SerializeField]
    private string _spriteName = string.Empty;
    private string _loadedName;
    private Shader _shader;

    public string spriteName
    {
        get { return _spriteName; }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (value == _spriteName && (_loadedName == value || value.Length == 0))
            {
                return;
            }
            _spriteName = value;
            Load();
        }
    }

    public Shader shader
    {
        get
        {
            if (_shader != null)
            {
                return _shader;
            }
            if (material != null && material.shader != null)
            {
                return material.shader;
            }
            return Shader.Find("Unlit/Transparent Colored");
        }
        set
        {
            if (_shader != value)
            {
                _shader = value;
                MarkAsChanged();
            }
        }
    }

    void Start()
    {
        if (_loadedName == null && !string.IsNullOrEmpty(_spriteName))
        {
            Load();
        }
    }

    void OnDestroy()
    {
        Release();
    }

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        base.OnFill(verts, uvs, cols);
    }

    private void Load()
    {
        Release();
        string name = _spriteName;
        if (string.IsNullOrEmpty(name))
        {
            mainTexture = defaultTexture;
            return;
        }
        _loadedName = name;
        mainTexture = defaultTexture;
        App.ResMgr.LoadAsync<Texture2D>(this, name, tex =>
        {
            // A later name replaced this one while it loaded.
            if (_loadedName != name)
            {
                App.ResMgr.Unload(name, typeof(Texture2D));
                return;
            }
            mainTexture = tex;
        }, error =>
        {
            if (_loadedName == name)
            {
                _loadedName = null;
                mainTexture = defaultTexture;
            }
        });
    }

    private void Release()
    {
        if (!string.IsNullOrEmpty(_loadedName))
        {
            if (mainTexture != null && mainTexture != defaultTexture)
            {
                App.ResMgr.Unload(_loadedName, typeof(Texture2D));
            }
            _loadedName = null;
        }
    }
}
