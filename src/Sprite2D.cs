/*
 * A quad that shows a whole texture or a part of it. TextureCoords is the shown part in texture
 * pixels (an empty rect takes the whole texture), Size the quad's size in world units (zero takes
 * the shown part's pixel size). The pivot is the middle; uv run as in SpriteTextureMap2D. Setting
 * TextureCoords takes effect at the next UpdateMesh (or Redraw); setting the size rebuilds at once.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
[AddComponentMenu("Sprites/Sprite 2D")]
[ExecuteInEditMode]
public class Sprite2D : MonoBehaviour
{
    [SerializeField]
    private Rect textureCoords = new Rect(0f, 0f, 0f, 0f);
    [SerializeField]
    private Vector2 size = Vector2.zero;

    void Awake()
    {
        UpdateMesh();
    }

    public Rect TextureCoords
    {
        get { return textureCoords; }
        set { textureCoords = value; }
    }

    public Vector2 Size
    {
        get { return size; }
        set { setSize(value); }
    }

    private Vector2 TextureSize
    {
        get
        {
            Renderer r = GetComponent<Renderer>();
            if (r == null || r.sharedMaterial == null || r.sharedMaterial.mainTexture == null)
                return Vector2.zero;
            Texture texture = r.sharedMaterial.mainTexture;
            return new Vector2(texture.width, texture.height);
        }
    }

    public void UpdateMesh()
    {
        Vector2 textureSize = TextureSize;
        if (textureCoords.width <= 0f || textureCoords.height <= 0f)
            textureCoords = new Rect(0f, 0f, textureSize.x, textureSize.y);
        if (size == Vector2.zero)
            size = new Vector2(textureCoords.width, textureCoords.height);

        Rect uvRect = Rect.MinMaxRect(0f, 0f, 1f, 1f);
        if (textureSize.x > 0f && textureSize.y > 0f)
            uvRect = Rect.MinMaxRect(textureCoords.xMin / textureSize.x, textureCoords.yMin / textureSize.y,
                textureCoords.xMax / textureSize.x, textureCoords.yMax / textureSize.y);

        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter == null)
            return;
        Mesh mesh = meshFilter.mesh;
        Vector2 half = size / 2f;
        mesh.Clear();
        mesh.vertices = new Vector3[]{
            new Vector3(-half.x, -half.y, 0f),
            new Vector3(-half.x, half.y, 0f),
            new Vector3(half.x, half.y, 0f),
            new Vector3(half.x, -half.y, 0f)
        };
        mesh.uv = new Vector2[]{
            new Vector2(uvRect.xMin, 1f - uvRect.yMax),
            new Vector2(uvRect.xMin, 1f - uvRect.yMin),
            new Vector2(uvRect.xMax, 1f - uvRect.yMin),
            new Vector2(uvRect.xMax, 1f - uvRect.yMax)
        };
        mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
        mesh.RecalculateBounds();
    }

    public void Redraw()
    {
        UpdateMesh();
    }

    public Vector2 getSize()
    {
        return size;
    }

    public void setSize(Vector2 size)
    {
        this.size = size;
        UpdateMesh();
    }

    public float getAlfa()
    {
        return GetComponent<Renderer>().material.color.a;
    }

    public void setAlfa(float a)
    {
        Color c = GetComponent<Renderer>().material.color;
        c.a = a;
        GetComponent<Renderer>().material.color = c;
    }
}
