/*
 * Gives a parallax effect by moving five background layers each frame by fractions of how far the
 * car moved since the previous frame. The divisors on each layer set how closely it follows the
 * car. The script finds the car again if it goes missing, and does nothing while the game is not
 * playing.
 */
using UnityEngine;

public class ParallaxManager : MonoBehaviour
{
    public Transform layer2;
    public Transform layer3;
    public Transform layer4;
    public Transform layer5;
    public Transform layer6;

    public Transform car;
    float lastPositionX;
    float lastPositionY;

    void Start()
    {

        car = FindObjectOfType<CarScript>().transform;
        lastPositionX = car.position.x;
        lastPositionY = car.position.y;
    }

    void Update()
    {
        if(!GameManager.Instance.isPlaying)
            return;
        // While the car is missing, this searches for it again and waits until the next frame to
        // move anything.
        if (car == null)
        {
            if (FindObjectOfType<CarScript>())
            {
                car = FindObjectOfType<CarScript>().transform;

            }
            return;
        }
        float deltaX = car.position.x - lastPositionX;
        float deltaY = car.position.y - lastPositionY;

        // The early returns skip this update, so movement made while not playing is applied in a
        // single step on the next playing frame.
        lastPositionX = car.position.x;
        lastPositionY = car.position.y;

        // A smaller divisor keeps a layer closer to the car: for a 1.6 unit move, layer2 shifts 1
        // unit and layer6 about 1.45.
        layer2.position += new Vector3(deltaX / 1.6f, deltaY / 8f, 0);
        layer3.position += new Vector3(deltaX / 1.4f, deltaY / 6f, 0);
        layer4.position += new Vector3(deltaX / 1.3f, deltaY / 6f, 0);
        layer5.position += new Vector3(deltaX / 1.2f, deltaY / 6f, 0);
        layer6.position += new Vector3(deltaX / 1.1f, deltaY / 7f, 0);

    }

    public void Reset()
    {
        // Reloads the scene that is currently loaded.
        Application.LoadLevel(Application.loadedLevel);
    }
}
