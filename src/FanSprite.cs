/*
 * Draws a sprite as a filled fan mesh, in edit mode as well as play mode. Update polls about once
 * a second. A new sprite refreshes the UV centre and width through GetSpriteInfo; a changed fill
 * rate or colour alone only rebuilds the mesh. RecalcMesh gets the geometry from
 * MeshHelper.CreateFan and writes it, with every vertex tinted, into the MeshFilter's mesh.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
[ExecuteInEditMode]
public class FanSprite : MonoBehaviour
{
    public Color setColor = Color.white;
    public float fillRate = 0.01f;

    private float preRate = 0.0f;
    private Color preColor = Color.black;

    private Sprite preSprite = null;

    public Sprite sprite = null;
    private Vector2 uvCenter = Vector2.zero;
    private float uvWidth = 0.0f;

    /// <summary>
    /// Time since the last check; changes are only picked up once it passes one second, so edits
    /// can show up to a second late.
    /// </summary>
    private float update_dur_time = 0.0f;

    private void Start()
    {
        
    }

    private void Update()
    {
        this.update_dur_time += Time.deltaTime;
        if (this.update_dur_time > 1.0f)
        {
            this.update_dur_time = 0.0f;
            if (this.sprite != null)
            {
                // UV info is re-read only when the assigned sprite changes, and the mesh is rebuilt
                // with it.
                if (this.sprite != this.preSprite)
                {
                    this.preSprite = this.sprite;
                    this.GetSpriteInfo();
                    this.preRate = this.fillRate;
                    this.preColor = this.setColor;
                    this.RecalcMesh(this.fillRate, this.preColor);
                }

                // This also runs right after a sprite change, but preRate and preColor were just
                // synced there, so the mesh is not rebuilt twice.
                if (this.fillRate != this.preRate
                    || this.preColor != this.setColor)
                {
                    this.preRate = this.fillRate;
                    this.preColor = this.setColor;
                    this.RecalcMesh(this.fillRate, this.preColor);
                }
            }
        }
    }

    private void GetSpriteInfo()
    {
        if (this.sprite != null)
        {
            // Turns the sprite's pixel rect into normalised UVs. For example, a rect centred at
            // (64,32) on a 128x64 texture gives a centre of (0.5,0.5). The width is the larger of
            // the rect's width and height fractions.
            this.uvCenter = this.sprite.rect.center;
            this.uvCenter.x /= this.sprite.texture.width;
            this.uvCenter.y /= this.sprite.texture.height;
            this.uvWidth = Mathf.Max(this.sprite.rect.width / this.sprite.texture.width, this.sprite.rect.height / this.sprite.texture.height);
        }
    }

    private void RecalcMesh(float fillRate, Color color)
    {
        Vector3[] vertices = null;
        Color[] vertexColors = null;
        Vector2[] uvs = null;
        int[] triangles = null;

        MeshHelper.CreateFan(1.0f, fillRate, uvCenter, uvWidth, out vertices, out uvs, out triangles);

        MeshFilter mf = GetComponent<MeshFilter>();
        Mesh mesh = null;
        // In play mode mf.mesh returns a per-instance copy, so the shared asset is left alone; in
        // edit mode the shared mesh is edited directly.
        if (Application.isPlaying)
        {
            mesh = mf.mesh;
        }
        else
        {
            mesh = mf.sharedMesh;
        }

        if (mesh == null)
        {
            mesh = new Mesh();
        }
        // Clearing first keeps old triangle indices from clashing with a different new vertex
        // count.
        mesh.Clear();
        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.triangles = triangles;
        vertexColors = new Color[vertices.Length];
        for (var i = 0; i < vertexColors.Length; ++i)
        {
            vertexColors[i] = color;
        }
        mesh.colors = vertexColors;
        if (Application.isPlaying)
        {
            mf.mesh = mesh;
        }
        else
        {
            mf.sharedMesh = mesh;
        }
        mesh.RecalculateBounds();
    }
}
