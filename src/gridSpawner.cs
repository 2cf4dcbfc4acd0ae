using UnityEngine;

/// <summary>
/// Draws a width by height grid as one texture, one pixel per cell.
/// </summary>
public class gridSpawner : MonoBehaviour
{
    public int width = 10;
    public int height = 10;
    public Color defaultColor = Color.white;

    private Color[,] tileColors;
    private SpriteRenderer spriteRenderer;

    void Start()
    {
        // Initialize tile colors to default
        tileColors = new Color[width, height];
        // The colour array is sized once in Start. Changing width or height later does not resize
        // it, and RefreshTexture would then index out of range.
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                tileColors[x, y] = defaultColor;
            }
        }

        // Add a SpriteRenderer component to the GameObject
        spriteRenderer = gameObject.AddComponent<SpriteRenderer>();

        //Generates the Grid
        RefreshTexture();
    }

    // Update the grid texture based on the tile colors
    public void RefreshTexture()
    {
        // The previous texture and sprite are destroyed first, so repeated refreshes do not pile up.
        if (spriteRenderer.sprite != null)
        {
            Destroy(spriteRenderer.sprite.texture);
            Destroy(spriteRenderer.sprite);
        }

        // Create a new texture for the grid
        Texture2D texture = new Texture2D(width, height);

        // Set tile colors on the texture
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                texture.SetPixel(x, y, tileColors[x, y]);
            }
        }

        // Apply the changes to the texture
        texture.Apply();

        // Set the texture as the sprite for the SpriteRenderer
        spriteRenderer.sprite = Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));

        // Set the scale of the grid to match the texture size
        spriteRenderer.transform.localScale = Vector3.one;
    }

    public void SetCellColor(int x, int y, Color newColor)
    {
        // Ensure the coordinates are within bounds
        if (x >= 0 && x < width && y >= 0 && y < height)
        {
            // Update the tile color
            tileColors[x, y] = newColor;
            // Out-of-range coordinates are ignored silently. Each valid call rebuilds the whole
            // texture, so setting many cells costs one rebuild per cell.
            RefreshTexture();
        }
    }
}
