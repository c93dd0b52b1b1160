using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Swaps one object for another when clicked, hiding toHide and showing next.
/// </summary>
public class ShowNextOnClick : MonoBehaviour
{
    public GameObject toHide;
    public GameObject next;

    public void OnClick()
    {
        toHide.SetActive(false);
        next.SetActive(true);
    }
}
