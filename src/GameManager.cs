using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a level: places the car chosen in the garage, counts down to the start, keeps this run's
/// coins and distance, hands the pedals on to the car and opens the panels that end or resume a run.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    // One prefab per garage car, in CarSelection's order.
    public GameObject[] cars;
    public Transform spawnPoint;
    public GameObject playGUI, finishGUI, carCrashedGUI, totoDown, camRendrer, miniCam;
    public GameObject pauseGUI, levelCompleteGUI, LoadingScreen;
    public Text bonusTxt;
    public bool isPlaying;
    // Countdown before the run; the run starts when it passes below zero.
    public float timer = 3;
    public int totlaCoins;
    public float totlaDistance;
    CarScript car;

    void Awake()
    {
        Instance = this;
        PlaceCar(spawnPoint.position);
    }

    void PlaceCar(Vector3 position)
    {
        car = Instantiate(cars[PlayerPrefs.GetInt("activeCar", 0)]).GetComponent<CarScript>();
        car.transform.position = position;
    }

    void Update()
    {
        if (timer >= 0)
        {
            timer -= Time.deltaTime;
            isPlaying = timer < 0;
        }
        else if (isPlaying)
        {
            totlaDistance = car.transform.position.x - spawnPoint.position.x;
        }
    }

    public void Accelerate() { car.Accelerate(); }
    public void Deccelerate() { car.Deccelerate(); }
    public void AcceleratorReleased() { car.AcceleratorReleased(); }
    public void ReverseReleased() { car.ReverseReleased(); }

    public void AddCoins(int coins)
    {
        totlaCoins += coins;
    }

    public void AddFuel()
    {
        car.fuel += 50;
    }

    public void AddNitro()
    {
        car.SetTurbo();
    }

    /// <summary>
    /// The level is done: the run is banked as the crash and fuel-over screens bank it, then the
    /// level-complete panel replaces the play controls.
    /// </summary>
    public void Finish()
    {
        if (PlayerPrefs.GetFloat("MAX_DISTANCE", 0) < totlaDistance)
        {
            PlayerPrefs.SetFloat("MAX_DISTANCE", totlaDistance);
        }
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) + totlaCoins);
        PlayerPrefs.Save();
        playGUI.SetActive(false);
        levelCompleteGUI.SetActive(true);
    }

    /// <summary>
    /// After a crash and a watched video: a fresh car takes the wreck's place and the run goes on.
    /// </summary>
    public void ReSpawn()
    {
        Vector3 position = car.transform.position;
        Destroy(car.gameObject);
        PlaceCar(position);
        miniCam.SetActive(false);
        isPlaying = true;
    }

    public void Refuel()
    {
        isPlaying = true;
        car.Refuel();
    }

    public void OnClick(string action)
    {
        switch (action)
        {
            case "PAUSE":
                pauseGUI.SetActive(true);
                Time.timeScale = 0;
                break;
            case "RESUME":
                pauseGUI.SetActive(false);
                Time.timeScale = 1;
                break;
            case "HOME":
                Loading.scene = "MainMenu";
                LoadingScreen.SetActive(true);
                break;
        }
    }
}
