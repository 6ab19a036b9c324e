/*
 * Hides the game manager's UI canvas, stretches this element to the canvas size, and calls the
 * manager's Install method when the element is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RawImageScript : MonoBehaviour, IPointerClickHandler
{
    public Canvas canvas;
    public GameManager gameManager;

	// Use this for initialization
	void Start () {
        gameManager.UICanvas.SetActive(false);
        GetComponent<RectTransform>().sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;
    }

  public void OnPointerClick(PointerEventData eventData)
    {
        gameManager.Install();
    }
}
