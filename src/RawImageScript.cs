using UnityEngine;
using UnityEngine.EventSystems;

public class RawImageScript : MonoBehaviour, IPointerClickHandler
{
    public Canvas canvas;
    public GameManager gameManager;

	// Use this for initialization
	void Start () {
        // The banner hides the game UI and stretches to the canvas size so it covers the screen.
        gameManager.UICanvas.SetActive(false);
        RectTransform CanvasRect = canvas.GetComponent<RectTransform>();
        RectTransform UI_Element = this.GetComponent<RectTransform>();
        UI_Element.sizeDelta = new Vector2(CanvasRect.sizeDelta.x, CanvasRect.sizeDelta.y);
    }

  public void OnPointerClick(PointerEventData eventData)
    {
        gameManager.Install();
    }
}
