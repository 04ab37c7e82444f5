using UnityEngine;

/// <summary>
/// The scene's sprite table (on the object tagged "Referrer"), looked up by sprite name.
/// </summary>
public class ReferenceScript : MonoBehaviour {

	public Sprite[] sprites = new Sprite[0];

	public Sprite GetSprite(string spriteName){
		foreach(Sprite sprite in sprites){
			if(sprite.name.Equals(spriteName))
				return sprite;
		}
		return null;
	}
}
