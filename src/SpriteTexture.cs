/*
 * Draws one named frame from a texture atlas as a single quad mesh, and adds a small manager
 * object that calls SpriteTextureGUI.RedrawAll from OnGUI. rebuild is the central path: it uses
 * the name of the renderer's main texture to look up an atlas and gets the item for pictureName.
 * It then turns the item's pixel rect into 0..1 texture coordinates, sets the size and pivot, and
 * writes vertices and UVs into the filter's shared mesh. Start, Update, setPictureName, setSize,
 * Redraw and UpdateMesh all lead to rebuild. Awake has to run before any of them so the filter and
 * renderer fields are set.
 */
using System.Xml.Serialization;
using UnityEngine;

public class SpriteTextureGUIManager : ObjBase
{
    /// <summary>
    /// Creates the manager GameObject only when SpriteTextureGUI.manager is still null, so repeated
    /// calls reuse the same one.
    /// </summary>
    public static void Init()
    {
        if (SpriteTextureGUI.manager == null)
        {
            GameObject go = new GameObject("SpriteTextureGUIManager");
            SpriteTextureGUIManager m = go.AddComponent<SpriteTextureGUIManager>();
            SpriteTextureGUI.manager = m;
        }
    }

    void Start()
    {
        // Registers this instance as the manager, which also covers a manager placed in a scene
        // rather than made by Init.
        SpriteTextureGUI.manager = this;
    }

    void OnGUI()
    {
        SpriteTextureGUI.RedrawAll();
    }
}

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
[AddComponentMenu("Sprites/SpriteTextureMap 2D")]
[ExecuteInEditMode]
public class SpriteTextureMap2D : ObjBase
{
    [SerializeField]
    private string pictureName = "none";

    private TextureMapPlist texMap;
    private TextureMapItem mapItem;

    [SerializeField]
    private Vector2 zero = Vector2.one / 2.0f;
    [SerializeField]
    private Vector2 zeroOffset = Vector2.zero;
    private Vector2 size = Vector2.one;
    private Vector2 scale = Vector2.one;

    private Rect textureCoords = Rect.MinMaxRect(0f, 0f, 1f, 1f);

    private string lastPictureName;

    void Awake()
    {

        meshFilter = GetComponent<MeshFilter>();
        meshRenderer = GetComponent<MeshRenderer>();
    }

    void Start()
    {
        rebuild(); // Start is called before the first frame update
    }

    void Update()
    {
        // Keeps retrying every frame while no atlas item has been found for a non-null name, for
        // example until the material and texture can be resolved.
        if ((mapItem == null) && (pictureName != null))
        {
            rebuild();
        }
    }

    /// <summary>
    /// Writes a quad into an existing mesh. Example: size (4,2) and zero (0.5,0.5) give an offset
    /// of (2,1), so the corners become (-2,-1), (-2,1), (2,1), (2,-1) and the pivot sits at the
    /// centre.
    /// </summary>
    static private void ResizeMesh(Mesh mesh, Vector2 size, Vector2 zero, Rect textureCoords, bool rotated)
    {
        Vector3[] vertices = new Vector3[]{
			new Vector3(0f,0f,0f),
			new Vector3(0f,size.y,0f),
			new Vector3(size.x,size.y,0f),
			new Vector3(size.x,0f,0f)
		};

        Vector3 offsetPos = Vector2.Scale(zero, size);
        for (int i = 0; i < vertices.Length; i++)
            vertices[i] -= offsetPos;

        float uvxMin = textureCoords.xMin;
        float uvxMax = textureCoords.xMax;
        float uvyMin = textureCoords.yMin;
        float uvyMax = textureCoords.yMax;

        // V is flipped with 1 - y because atlas rects count y downward. For example, yMin 0.25 and
        // yMax 0.5 put the bottom edge at v 0.5 and the top edge at v 0.75.
        Vector2[] uv = new Vector2[]{
			new Vector2(uvxMin, 1f - uvyMax),
			new Vector2(uvxMin, 1f - uvyMin),
			new Vector2(uvxMax, 1f - uvyMin),
			new Vector2(uvxMax, 1f - uvyMax)
		};

        if (rotated)
        {
            // For a rotated atlas frame, each corner takes the UV of the next corner in order,
            // turning the image a quarter turn on the quad.
            uv = new Vector2[]{
				new Vector2(uvxMin, 1f - uvyMin),
				new Vector2(uvxMax, 1f - uvyMin),
				new Vector2(uvxMax, 1f - uvyMax),
				new Vector2(uvxMin, 1f - uvyMax)
			};
        }

        // Two triangles, 0-1-2 and 0-2-3, share the diagonal from corner 0 to corner 2 and cover
        // the whole quad.
        int[] triangles = new int[]{
			0,
			1,
			2,
			0,
			2,
			3
		};

        mesh.vertices = vertices;
        mesh.triangles = triangles;
        mesh.uv = uv;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }

    /// <summary>
    /// Builds the same quad as ResizeMesh, but in a new Mesh with no bounds or normals
    /// recalculated.
    /// </summary>
    static private Mesh CreateMesh(Vector2 size, Vector2 zero, Rect textureCoords, bool rotated)
    {
        Vector3[] vertices = new Vector3[]{
			new Vector3(0f,0f,0f),
			new Vector3(0f,size.y,0f),
			new Vector3(size.x,size.y,0f),
			new Vector3(size.x,0f,0f)
		};
        Vector3 offsetPos = Vector2.Scale(zero, size);

        for (int i = 0; i < vertices.Length; i++)
            vertices[i] -= offsetPos;

        float uvxMin = textureCoords.xMin;
        float uvxMax = textureCoords.xMax;
        float uvyMin = textureCoords.yMin;
        float uvyMax = textureCoords.yMax;

        Vector2[] uv = new Vector2[]{
			new Vector2(uvxMin, 1f - uvyMax),
			new Vector2(uvxMin, 1f - uvyMin),
			new Vector2(uvxMax, 1f - uvyMin),
			new Vector2(uvxMax, 1f - uvyMax)
		};

        if (rotated)
        {
            uv = new Vector2[]{
				new Vector2(uvxMin, 1f - uvyMin),
				new Vector2(uvxMax, 1f - uvyMin),
				new Vector2(uvxMax, 1f - uvyMax),
				new Vector2(uvxMin, 1f - uvyMax)
			};
        }

        int[] triangles = new int[]{
			0,
			1,
			2,
			0,
			2,
			3
		};

        Mesh mesh = new Mesh
        {
            vertices = vertices,
            uv = uv,
            triangles = triangles
        };

        return mesh;
    }

    private void InitializeMesh()
    {
        if (meshFilter != null)
        {
            // The atlas size is multiplied by the scale from setSize, so the quad can differ in
            // size from the atlas frame.
            Vector2 actualRenderSize = new Vector2(size.x * scale.x, size.y * scale.y);
            bool isTextureRotated = false;
            if (mapItem != null)
                isTextureRotated = mapItem.textureRotated;

            if (meshFilter.sharedMesh != null)
            {
                ResizeMesh(meshFilter.sharedMesh, actualRenderSize, zero + zeroOffset, textureCoords, isTextureRotated);
            }
            else
            {
                // The sample mesh is built once per component, and each empty filter gets its own
                // copy, which ResizeMesh then overwrites with the current values.
                if (meshSample == null)
                    meshSample = CreateMesh(actualRenderSize, zero + zeroOffset, textureCoords, isTextureRotated);

                meshFilter.sharedMesh = Instantiate(meshSample);
                ResizeMesh(meshFilter.sharedMesh, actualRenderSize, zero + zeroOffset, textureCoords, isTextureRotated);
            }
        }
    }

    /// <summary>
    /// Reverses setTextureCoords by multiplying back by the texture size; if no texture size is
    /// known, the rect is returned unchanged.
    /// </summary>
    private Rect NonNormalizedTextureCoords
    {
        get
        {
            Rect rect = textureCoords;
            Vector2 textureSize = TextureSize;
            if (textureSize != Vector2.zero)
            {
                rect.xMin *= textureSize.x;
                rect.xMax *= textureSize.x;
                rect.yMin *= textureSize.y;
                rect.yMax *= textureSize.y;
            }
            return rect;
        }
    }

    private MeshFilter meshFilter;
    private MeshRenderer meshRenderer;
    private Mesh meshSample;

    private Vector2 TextureSize
    {
        get
        {
            if (meshRenderer == null)
                return Vector2.zero;
            Material material = meshRenderer.sharedMaterial;
            if (material == null)
                return Vector2.zero;
            Texture texture = material.mainTexture;  // если материал не готов пытаться получить текстуру - вылетает ошибка
            if (texture == null)
                return Vector2.zero;
            return new Vector2(texture.width, texture.height);

        }
    }

    public string PictureName
    {
        get { return pictureName; }
        set
        {
            // When the current name differs from the last one applied, the shared mesh is cleared
            // and detached, so InitializeMesh builds a fresh copy.
            if ((pictureName != lastPictureName) && (pictureName != null) && (pictureName.Length > 0))
            {
                if (meshFilter != null && meshFilter.sharedMesh != null)
                {
                    meshFilter.sharedMesh.Clear();
                    meshFilter.sharedMesh = null;
                }
            }
            setPictureName(value);
        }
    }

    public Vector2 Zero
    {
        // The getter works in mesh units, while the stored value is a fraction of size. The setter
        // divides back and is ignored if either size component is zero.
        get { return Vector2.Scale(zero, size); }
        set
        {
            if (size.x != 0 && size.y != 0)
            {
                zero = new Vector2(value.x / size.x, value.y / size.y);
            }
        }
    }

    public Vector2 ZeroOffset
    {
        get { return Vector2.Scale(zeroOffset, size); }
        set
        {
            if (size.x != 0 && size.y != 0)
            {
                zeroOffset = new Vector2(value.x / size.x, value.y / size.y);
            }
        }
    }

    /// <summary>
    /// Unlike the ZeroOffset property, this sets and reads the raw fraction of size directly.
    /// </summary>
    public void setZeroOffset(Vector2 offset)
    {
        zeroOffset = offset;
    }
    public Vector2 getZeroOffset()
    {
        return zeroOffset;
    }

    public void UpdateMesh()
    {
        rebuild();
    }

    /// <summary>
    /// Turns a pixel rect into 0..1 coordinates. For example, x 64..128 on a 256-wide texture
    /// becomes 0.25..0.5. If the texture size is unknown, the rect stays in pixels.
    /// </summary>
    private void setTextureCoords(Rect newTexCoords)
    {
        textureCoords = newTexCoords;
        Vector2 textureSize = TextureSize;
        if (textureSize != Vector2.zero)
        {
            textureCoords.xMin /= textureSize.x;
            textureCoords.xMax /= textureSize.x;
            textureCoords.yMin /= textureSize.y;
            textureCoords.yMax /= textureSize.y;
        }
    }

    void setZero()
    {
        Vector2 offset = Vector2.zero;
        if (mapItem != null)
            offset = mapItem.spriteOffset;
        // Example: size (100,50) and spriteOffset (10,0) give Zero (40,25), which the setter
        // stores as zero (0.4,0.5). With a zero size, the setter leaves zero unchanged.
        Zero = new Vector2(size.x / 2f - offset.x, size.y / 2f - offset.y);
    }

    public void setPictureName(string str)
    {
        pictureName = str;
        // Rebuilds only for a non-empty name that differs from the last one applied, so setting
        // the same name twice does no work.
        if ((pictureName != lastPictureName) && (pictureName != null) && (pictureName.Length > 0))
        {
            lastPictureName = pictureName;

            rebuild();
        }
    }

    public string getPictureName()
    {
        return pictureName;
    }

    public void Redraw()
    {
        rebuild();
    }

    private void rebuild()
    {
        string plistName = null;
        // The atlas is chosen by the name of the material's main texture, so swapping the material
        // can switch atlases.
        if (GetComponent<Renderer>() != null && GetComponent<Renderer>().sharedMaterial != null && GetComponent<Renderer>().sharedMaterial.mainTexture != null)
            plistName = GetComponent<Renderer>().sharedMaterial.mainTexture.name;

        // The atlas is fetched again only when none is cached yet or when its plist name no longer
        // matches the texture.
        if ((texMap == null) || (texMap.getPlistFileName() != plistName))
        {
            texMap = ResourceManager.getAtlas(plistName);
        }

        mapItem = texMap.getItem(pictureName);
        if (mapItem != null)
        {
            setTextureCoords(mapItem.textureRect);
            size = mapItem.spriteSize;
            setZero();
            InitializeMesh();
        }
        else
        {
            // An unknown picture leaves a zero-size quad instead of the previous frame.
            initEmpty();
        }
    }

    private void initEmpty()
    {
        size = Vector2.zero;
        setZero();
        InitializeMesh();
    }

    public TextureMapPlist getTexMap()
    {
        return texMap;
    }

    public TextureMapItem getMapItem()
    {
        return mapItem;
    }

    public Vector2 getSize()
    {
        return size;
    }

    public Vector2 getSourceSize()
    {
        Vector2 size = Vector2.zero;
        if (mapItem != null)
            size = mapItem.spriteSourceSize;
        return size;
    }

    public Vector2 getOffset()
    {
        Vector2 offset = Vector2.zero;
        if (mapItem != null)
            offset = mapItem.spriteOffset;
        return offset;
    }

    public void setAlpha(float a)
    {
        // Renderer.material gives this renderer its own material copy, so the alpha change does
        // not affect other objects sharing the material.
        Color c = GetComponent<Renderer>().material.color;
        c.a = a;
        GetComponent<Renderer>().material.color = c;
    }

    public float getAlpha()
    {
        return GetComponent<Renderer>().material.color.a;
    }

    public void setSize(Vector2 size)
    {
        // The scale is the wanted size divided by the atlas size; for example, an atlas size of
        // (100,50) and a wanted size of (200,50) give a scale of (2,1).
        scale = new Vector2(size.x / this.size.x, size.y / this.size.y);
        rebuild();
    }
}
