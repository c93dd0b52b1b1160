/*
 * Turns touches into drawn lines once GameManager.Instance.timer is below zero.
 */
using UnityEngine;

public class LineCreator : MonoBehaviour
{
    public GameObject linePrefab;
    Line activeLine;
    Vector2 touchPositon;

    public GameObject handMovement;

    int finId1 = -1, finId2 = -1;

    private void Start()
    {
        if (LevelSelection.Levelselected == 0)
        {
            handMovement.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.timer < 0 && Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if(touch.phase == TouchPhase.Began)
                {
                    // Flags the paths that already exist before the new line is made, so the new
                    // one is not caught by the search.
                    DestroyPath();
                    GameObject newLine = Instantiate(linePrefab);
                    activeLine = newLine.GetComponent<Line>();

                    handMovement.SetActive(false);
                }
                if(touch.phase == TouchPhase.Ended)
                {
                    activeLine = null;
                }
                // Only the last touch in the list is kept, so it is the one that extends the
                // active line.
                touchPositon = touch.position;
            }

            if(activeLine != null)
            {
                // The world point is narrowed to Vector2, dropping z.
                Vector2 tp = Camera.main.ScreenToWorldPoint(touchPositon);
                activeLine.UpdateLine(tp);
            }
        }
    }

    void DestroyPath()
    {
        // Each flagged path clears its own isActive, so repeat touches do not flag it again.
        DestroyPath[] d = FindObjectsOfType<DestroyPath>();
        foreach (DestroyPath p in d)
        {
            if(p.isActive)
                p.callDestroy = true;
        }
    }
}
