using UnityEngine;

public class MenuLightningController : MonoBehaviour
{
    private DayNightController dayNightManager;

    void Start()
    {
        dayNightManager = GameObject.FindWithTag("DayNightManager").GetComponent<DayNightController>();
    }

    // Update is called once per frame
    void Update()
    {
        // The object is shown only during the morning phase. The activeSelf checks avoid calling
        // SetActive every frame.
        if (dayNightManager.currentPhase != DayNightController.TimeOfDay.morning)
        {
            if (gameObject.activeSelf)
                gameObject.SetActive(false);
        }
        else
        {
            if (!gameObject.activeSelf)
                gameObject.SetActive(true);
        }
    }
}
