/*
 * Rescales the attached canvas every frame to 1/108, shrinking it further on screens narrower than
 * BoundaryRatio so the layout still fits across.
 */
using UnityEngine;
using UnityEngine.UI;


public class MyCanvas : MonoBehaviour
{
    private Canvas canvas;

    public float BoundaryRatio = 16f / 9f;

    void Awake()
    {
        if (GetComponent<Canvas>())
        {
            canvas = GetComponent<Canvas>();
            CanvasAdaptive();
        }
    }
    private void Update()
    {
        CanvasAdaptive();
    }
    public void CanvasAdaptive()
    {
        if (GetComponent<Canvas>())
        {
            canvas = GetComponent<Canvas>();
        }

        if (canvas)
        {
            float multiple = 1f / 108f;

            if (Screen.width / (float)Screen.height < BoundaryRatio)
            {
                // Scales down by the aspect shortfall: a 4:3 screen against 16:9 gives 1/108 ×
                // 1.333 / 1.778, about 1/144.
                multiple = 1f / 108f * Screen.width / Screen.height / BoundaryRatio;
            }
            canvas.GetComponent<RectTransform>().localScale = Vector3.one * multiple;
        }

    }
}
