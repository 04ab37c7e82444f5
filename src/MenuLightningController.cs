using UnityEngine;

public class MenuLightningController : MonoBehaviour
{
    private DayNightController dayNightManager;
    // What is shown in the morning. This object itself stays active, so that Update goes on
    // watching the phase and shows it again when the morning returns.
    public GameObject lightning;

    void Start()
    {
        dayNightManager = GameObject.FindWithTag("DayNightManager").GetComponent<DayNightController>();
    }

    // Update is called once per frame
    void Update()
    {
        // The lightning is shown only during the morning phase. The activeSelf checks avoid calling
        // SetActive every frame.
        if (dayNightManager.currentPhase != DayNightController.TimeOfDay.morning)
        {
            if (lightning.activeSelf)
                lightning.SetActive(false);
        }
        else
        {
            if (!lightning.activeSelf)
                lightning.SetActive(true);
        }
    }
}
