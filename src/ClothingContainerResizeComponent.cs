/*
 * Scales the sprite under a UI container so it fits inside the container's rect and keeps its
 * aspect ratio.
 */
using UnityEngine;

public class ClothingContainerResizeComponent : MonoBehaviour
{
    private RectTransform rectTransform;
    private SpriteRenderer spriteRenderer;

    [Range(0.5f, 1f)]
    public float FitScale = 0.85f;

    private void OnEnable()
    {
        rectTransform = GetComponent<RectTransform>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    private void Update()
    {
        if (rectTransform.hasChanged)
        {
            SetScale();
        }
    }

    private void SetScale()
    {
        Vector2 containerSize = rectTransform.sizeDelta;
        Vector2 spriteSize = spriteRenderer.sprite.rect.size;

        float containerXLength = containerSize.x / spriteSize.x;
        float containerYLength = containerSize.y / spriteSize.y;

        // The smaller ratio keeps both sides inside. A 150 by 100 rect and a 50 by 50 sprite give
        // ratios of 3 and 2, so mod is 2 and, with FitScale at 0.85, the scale is 1.7.
        float mod = Mathf.Min(containerXLength, containerYLength);
        spriteRenderer.transform.localScale = new Vector3(FitScale, FitScale, 1f) * mod;
    }
}
