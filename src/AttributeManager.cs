/*
 * Maps a game object to a walk speed and a run speed by searching its name for an animal word, and
 * returns a new AttributeBO holding the pair; the class keeps no state, so each call builds a
 * fresh result.
 */
using UnityEngine;

public class AttributeManager : MonoBehaviour {

	public AttributeManager()
	{
	}

	/// <summary>
	/// Checks run top to bottom and the first substring hit wins, so a name such as "LionBear" gets
	/// 1.6 and 4.5 from the Lion branch; a name matching no word returns the AttributeBO exactly as
	/// its constructor left it.
	/// </summary>
	public AttributeBO setAtrributes(GameObject obj)
	{	
		AttributeBO atrrib = new AttributeBO ();

		if(obj.name.Contains("Velociraptor"))
		{
			atrrib.walkSpeed = 0.7f;
			atrrib.runSpeed = 1.15f;
		}
		else if(obj.name.Contains("Lion"))
		{
			atrrib.walkSpeed = 1.6f;
			atrrib.runSpeed = 4.5f;

		}
		else if(obj.name.Contains("Bear"))
		{
			atrrib.walkSpeed = 1.2f;
			atrrib.runSpeed = 3.5f;

		}
		else if(obj.name.Contains("Elephant"))
		{
			atrrib.walkSpeed = 1f;
			atrrib.runSpeed = 4.5f;

		}
		else if(obj.name.Contains("Rhino"))
		{
			atrrib.walkSpeed = 1f;
			atrrib.runSpeed = 6f;

		}
		else if(obj.name.Contains("Fox"))
		{
			atrrib.walkSpeed = 1.6f;
			atrrib.runSpeed = 5.5f;

		}
		else if(obj.name.Contains("Buffalo"))
		{
			atrrib.walkSpeed = 1.1f;
			atrrib.runSpeed = 3.5f;
		}
		else if(obj.name.Contains("Wolf"))
		{
			atrrib.walkSpeed = 1.7f;
			atrrib.runSpeed = 5.5f;
		}
		else if(obj.name.Contains("Deer"))
		{
			atrrib.walkSpeed = 0.5f;
			atrrib.runSpeed = 0.7f;
		}
		else if(obj.name.Contains("Stag"))
		{
			atrrib.walkSpeed = 0.55f;
			atrrib.runSpeed = 0.75f;
		}
		else if(obj.name.Contains("Goat"))
		{
			atrrib.walkSpeed = 0.45f;
			atrrib.runSpeed = 0.65f;
		}
		else if(obj.name.Contains("Sheep"))
		{
			atrrib.walkSpeed = 0.45f;
			atrrib.runSpeed = 0.65f;
		}
		else if(obj.name.Contains("Hare"))
		{
			atrrib.walkSpeed = 0.3f;
			atrrib.runSpeed = 0.4f;
		}
		else if(obj.name.Contains("Zebra"))
		{
			atrrib.walkSpeed = 0.6f;
			atrrib.runSpeed = 0.8f;
		}

		return atrrib;
	}

}
