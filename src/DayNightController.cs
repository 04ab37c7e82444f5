using UnityEngine;

/// <summary>
/// The day cycle: a day of dayCycleLength seconds runs through Night, Dawn, Day and Dusk, a quarter
/// each. Sleeping jumps to the start of the day or of the night.
/// </summary>
public class DayNightController : MonoBehaviour {

	public enum DayPhase {
		Night,
		Dawn,
		Day,
		Dusk
	}

	/// <summary>
	/// The menus ask for the morning, which is the dawn phase, so both callers compare values of
	/// DayPhase.
	/// </summary>
	public static class TimeOfDay {
		public const DayPhase morning = DayPhase.Dawn;
	}

	public DayPhase currentPhase;
	private float dayCycleLength;
	private float currentCycleTime;

	// Set in Awake so the phase is known before any Start or Update reads it. A level starts in
	// the morning.
	void Awake () {
		dayCycleLength = 240f;
		currentCycleTime = dayCycleLength * 0.25f;
		currentPhase = DayPhase.Dawn;
	}

	void Update () {
		currentCycleTime = (currentCycleTime + Time.deltaTime) % dayCycleLength;
		currentPhase = (DayPhase)(int)(currentCycleTime / (dayCycleLength * 0.25f));
	}

	public void SetDay () {
		currentCycleTime = dayCycleLength * 0.5f;
		currentPhase = DayPhase.Day;
	}

	public void SetNight () {
		currentCycleTime = 0f;
		currentPhase = DayPhase.Night;
	}
}
