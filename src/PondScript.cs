using UnityEngine;

/// <summary>
/// pond script for playerspecific Activity
/// </summary>
public class PondScript : MonoBehaviour {

    /// <summary>
    /// Code to call the Invoke function if Player collides with this gameobject.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            // Each contact with the player schedules its own call two seconds later, and leaving
            // the pond does not cancel it.
            Invoke("ImDone", 2f);
        }
    }

    /// <summary>
    /// Method which is called after 2 seconds of collision.
    /// </summary>
    private void ImDone()
    {
        SingletonForScripts<ChallengeManager>.Instance.ChallengeComplete();
    }
}
