/*
 * Empty component with no fields or methods; attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DrinkingSupportController : MonoBehaviour {
	
}
