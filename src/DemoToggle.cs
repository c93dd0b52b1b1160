/*
 * Keeps two objects in step with a Toggle on the same object, showing on when it is checked and
 * off when it is not.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoToggle : MonoBehaviour {
    private Toggle _toggle;
    public GameObject on;
    public GameObject off;

    public void Awake() {
        _toggle = GetComponent<Toggle>();
        // The listener runs only on later changes, so the starting state is not applied here.
        _toggle.onValueChanged.AddListener(delegate (bool state) {
            if (state) {
                on.SetActive(true);
                off.SetActive(false);

            } else {
                on.SetActive(false);
                off.SetActive(true);
            }
        });
    }
}
