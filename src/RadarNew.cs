/*
 * Draws a minimap with immediate-mode GUI on each OnGUI call: a background texture, the player and
 * field-of-view icons, and one icon per tagged animal or character, placed by distance and bearing
 * relative to the player's facing. Three tag groups are looked up with FindGameObjectsWithTag only
 * while searchFlag is set, which lasts one second after each setSearchFlag call; other passes
 * reuse the cached arrays. Sizes and offsets are fractions of the screen size fixed in Start, and
 * pause and resume move the whole radar off and back on screen.
 */
using UnityEngine;


public class RadarNew : MonoBehaviour
{
	string tagFilter1 = "Type1Animal";
	string tagFilter2 = "Type2Animal";
	string tagFilter3 = "Type3Animal";
	string tagFilter4 = "Eatable";
	
	public Texture blipPlayer;
	public Texture blipFOV;
	
	public Texture blipLion;
	public Texture blipLioness;
	public Texture blipBear;
	public Texture blipBuffalo;
	public Texture blipZebra;
	public Texture blipElephant;
	public Texture blipRhino;
	public Texture blipFox;
	public Texture blipCat;
	public Texture blipBoar;
	public Texture blipCow;
	public Texture blipSnake;
	public Texture blipDeer;
	public Texture blipWolf;
	public Texture blipHare;
	public Texture blipRat;
	public Texture blipStag;
	public Texture blipSheep;
	public Texture blipGoat;
	public Texture blipCompsognathus;
	public Texture blipDiplodocus;
	public Texture blipParasaurolophus;
	public Texture blipStegosaurus;
	public Texture blipVelociraptor;
	public Texture blipSabertooth;
	
	public Texture blipIceAgeMan;
	public Texture blipCyclop;
	public Texture blipCivilian02_StickAttack;
	public Texture blipSkeleton;

	public Texture radarBG;

	public Transform centerObject;
	/// <summary>
	/// World distances are multiplied by this inspector value and by the background scale
	/// radarUpdatedY/183 to become screen pixels.
	/// </summary>
	public float radarZoom;
	
	GameObject[] gos1;
	GameObject[] gos2;
	GameObject[] gos3;

	/// <summary>
	/// While true, each draw pass rescans the scene for its tag; Start sets it, so the arrays are
	/// filled before the first pass reads them.
	/// </summary>
	bool searchFlag;
	
	string removeString;
	int index;
	
	float radarXAdjustRatio;
	float radarYAdjustRatio;
	
	float radarX;
	float radarY;
	
	float radarUpdatedX;
	float radarUpdatedY;
	
	int originalBGLength;
	int originalBGHeight;
	
	float radarBGSize;	
	float radarBlipPos;
	float radarBlipSize;
	float radarUpdatedBlipSize;
	
	float playerBlipPos;
	float playerBlipSize;
	float playerUpdatedBlipSize;
	
	float playerFOVBlipPosX;
	float playerFOVBlipPosY;
	float playerFOVBlipSize;

	/// <summary>
	/// Start overwrites any inspector value with 75; objects farther than this from the player get
	/// no icon.
	/// </summary>
	public float radarMaxDistance;
	
	/// <summary>
	/// Moves the radar's top-left corner far off screen; every blip is placed relative to radarX
	/// and radarY, so all of it goes with it while OnGUI keeps running.
	/// </summary>
	public void pause () {
		radarX = -1220;
		radarY = -1220;
	}	
	
	/// <summary>
	/// Uses the same formulas as Start, so a screen size change since then is picked up here.
	/// </summary>
	public void resume () {
		radarX = Screen.width - Screen.width/radarXAdjustRatio;
		radarY = Screen.height/radarYAdjustRatio;
	}	
	
	
	void Start () {
		centerObject = GameObject.FindWithTag ("Player").transform;
		removeString = "(Clone)";

		//Can be tweaked for positioning radar background onscreen.
		radarXAdjustRatio = 0.95f;
		radarYAdjustRatio = 5.6f;
		
		radarBGSize = 3.0f;
		radarBlipSize = 35.0f;
		playerBlipSize = 10.0f;
		radarMaxDistance = 75.0f;
		
		//Original size of the radar BG
		originalBGLength = 180;
		originalBGHeight = 183;
		
		//Can be tweaked for tweaking the BG attributes 
		playerBlipPos = 2.3f;
		radarBlipPos = 2.2f;
		
		//Can be tweaked for positioning the FOV arrow sign on radar precisely.
		playerFOVBlipPosX = 3.0f;
		playerFOVBlipPosY = 35.0f;
		playerFOVBlipSize = 20.0f;
		
		// With a 1920×1080 screen, radarX = 1920 − 1920/0.95 ≈ −101 and radarY = 1080/5.6 ≈ 193.
		radarX = Screen.width - Screen.width/radarXAdjustRatio;
		radarY = Screen.height/radarYAdjustRatio;
	
		// The background rect is a third of the screen each way, 640×360 on 1920×1080; blip
		// offsets divide these values.
		radarUpdatedX = Screen.width/radarBGSize;
		radarUpdatedY = Screen.height/radarBGSize;
				
		// On a 1920-wide screen, blips are 1920/35 ≈ 55 px and the player icon 1920/25 ≈ 77 px.
		radarUpdatedBlipSize = Screen.width/radarBlipSize;
		playerUpdatedBlipSize = Screen.width/(radarBlipSize - playerBlipSize);                         

		setSearchFlag();
	}


	void OnGUI()
	{
		// Draw order sets layering: background first, then player and FOV icons, then the three
		// groups on top.
		GUI.DrawTexture (new Rect (radarX, radarY, Screen.width/radarBGSize, Screen.height/radarBGSize), radarBG, ScaleMode.ScaleToFit);
		drawBlip (centerObject.gameObject, blipPlayer);
		drawBlip (centerObject.gameObject, blipFOV);
		
		DrawBlipsForType1(tagFilter1);
		DrawBlipsForType2(tagFilter2);
		DrawBlipsForType3(tagFilter3);
	}

	/// <summary>
	/// Each call schedules its own reset one second later through Invoke.
	/// </summary>
	public void setSearchFlag(){
		searchFlag = true;
		Invoke("resetSearchFlag", 1.0f);
	}
	
	void resetSearchFlag(){
		searchFlag = false;
	}

	//For showing predators
	void DrawBlipsForType1(string tagName){
				
		// The scan also renames each found GameObject in place, so "Lion(Clone)" becomes "Lion"
		// for every other script as well.
		if(searchFlag){
			gos1 = GameObject.FindGameObjectsWithTag(tagName);			
			for (int i=0; i<gos1.Length; i++) {
				index = gos1[i].name.IndexOf(removeString);
				gos1[i].name = (index < 0) ? gos1[i].name : gos1[i].name.Remove(index, removeString.Length);
			}
		}

		// Cached objects destroyed after the last search stay in this array and are skipped.
		for (int i=0; i < gos1.Length; i++) {
			if(gos1[i] == null) continue;
			// Only names in this chain get an icon; any other name under this tag is skipped.
			if(gos1[i].name.Equals("Lion")) {
				drawBlip (gos1[i], blipLion);		
			}else if(gos1[i].name.Equals("Cyclop")) {
				drawBlip (gos1[i], blipCyclop);		
			}else if(gos1[i].name.Equals("Skeleton")) {
				drawBlip (gos1[i], blipSkeleton);		
			}else if(gos1[i].name.Equals("Bear")) {
				drawBlip (gos1[i], blipBear);		
			}else if(gos1[i].name.Equals("Buffalo")) {
				drawBlip (gos1[i], blipBuffalo);		
			}else if(gos1[i].name.Equals("Zebra")) {
				drawBlip (gos1[i], blipZebra);		
			}else if(gos1[i].name.Equals("Elephant")) {
				drawBlip (gos1[i], blipElephant);		
			}else if(gos1[i].name.Equals("Rhino")) {
				drawBlip (gos1[i], blipRhino);		
			}else if(gos1[i].name.Equals("Velociraptor")) {
				drawBlip (gos1[i], blipVelociraptor);		
			}else if(gos1[i].name.Equals("Cow")) {
				drawBlip (gos1[i], blipCow);		
			}else if(gos1[i].name.Equals("Diplodocus")) {
				drawBlip (gos1[i], blipDiplodocus);		
			}else if(gos1[i].name.Equals("Compsognathus")) {
				drawBlip (gos1[i], blipCompsognathus);		
			}else if(gos1[i].name.Equals("Parasaurolophus")) {
				drawBlip (gos1[i], blipParasaurolophus);		
			}else if(gos1[i].name.Equals("Stegosaurus")) {
				drawBlip (gos1[i], blipStegosaurus);		
			}else if(gos1[i].name.Equals("Sabertooth")) {
				drawBlip (gos1[i], blipSabertooth);		
			}
		}
	}

	void DrawBlipsForType2(string tagName){
		
		if(searchFlag){
			gos2 = GameObject.FindGameObjectsWithTag(tagName);			
			for (int i=0; i<gos2.Length; i++) {
				index = gos2[i].name.IndexOf(removeString);
				gos2[i].name = (index < 0) ? gos2[i].name : gos2[i].name.Remove(index, removeString.Length);
			}
		}
		
		for (int i=0; i < gos2.Length; i++) {
			if(gos2[i] == null) continue;
			if(gos2[i].name.Equals("Fox")) {
				drawBlip (gos2[i], blipFox);		
			}else if(gos2[i].name.Equals("Anaconda")) {
				drawBlip (gos2[i], blipSnake);		
			}else if(gos2[i].name.Equals("Civilian02_StickAttack")) {
				drawBlip (gos2[i], blipCivilian02_StickAttack);		
			}else if(gos2[i].name.Equals("WildCat")) {
				drawBlip (gos2[i], blipCat);		
			}else if(gos2[i].name.Equals("Boar")) {
				drawBlip (gos2[i], blipBoar);		
			}else if(gos2[i].name.Equals("Wolf")) {
				drawBlip (gos2[i], blipWolf);		
			}else if(gos2[i].name.Equals("Deer")) {
				drawBlip (gos2[i], blipDeer);		
			}else if(gos2[i].name.Equals("Stag")) {
				drawBlip (gos2[i], blipStag);		
			}else if(gos2[i].name.Equals("Goat")) {
				drawBlip (gos2[i], blipGoat);		
			}
		}
	}

	void DrawBlipsForType3(string tagName){
		
		if(searchFlag){
			// Same scan and rename as the other groups; several names here reuse icons from the
			// first two groups.
			gos3 = GameObject.FindGameObjectsWithTag(tagName);			
			for (int i=0; i<gos3.Length; i++) {
				index = gos3[i].name.IndexOf(removeString);
				gos3[i].name = (index < 0) ? gos3[i].name : gos3[i].name.Remove(index, removeString.Length);
			}
		}
		
		for (int i=0; i < gos3.Length; i++) {
			if(gos3[i] == null) continue;
			if(gos3[i].name.Equals("Wolf")) {
				drawBlip (gos3[i], blipWolf);		
			}else if(gos3[i].name.Equals("Bear")) {
				drawBlip (gos3[i], blipBear);
			}else if(gos3[i].name.Equals("IceAgeMan")) {
				drawBlip (gos3[i], blipIceAgeMan);		
			}else if(gos3[i].name.Equals("Lion")) {
				drawBlip (gos3[i], blipLion);		
			}else if(gos3[i].name.Equals("Zebra")) {
				drawBlip (gos3[i], blipZebra);		
			}else if(gos3[i].name.Equals("Buffalo")) {
				drawBlip (gos3[i], blipBuffalo);		
			}else if(gos3[i].name.Equals("Stag")) {
				drawBlip (gos3[i], blipStag);		
			}else if(gos3[i].name.Equals("Sheep")) {
				drawBlip (gos3[i], blipSheep);		
			}else if(gos3[i].name.Equals("Hare")) {
				drawBlip (gos3[i], blipHare);		
			}
		}
	}
		
	
	/// <summary>
	/// Turns a world position into a radar offset: dx and dz point from the object to the player,
	/// Atan2 gives that bearing, and subtracting 270 and the player's yaw rotates it into the
	/// player's frame before Cos and Sin rebuild the x and y offsets at the same length.
	/// </summary>
	void drawBlip(GameObject go, Texture aTexture)
	{
		Vector3 centerObjectPos = centerObject.position;
		Vector3 foundObjectPos = go.transform.position;
		// Distance is measured in 3D, so height difference counts toward the range limit.
		float distance = Vector3.Distance(centerObjectPos, foundObjectPos);	
		float dx = centerObjectPos.x - foundObjectPos.x;
		float dz = centerObjectPos.z - foundObjectPos.z;
		float angle = Mathf.Atan2(dx, dz) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;
		float calc_dx = distance * Mathf.Cos(angle * Mathf.Deg2Rad);
		float calc_dz = distance * Mathf.Sin(angle * Mathf.Deg2Rad);
		
		// Example: with Screen.height 1080, radarUpdatedY is 360, so a 10-unit offset at radarZoom
		// 1 becomes 10 × 360/183 ≈ 19.7 px.
		calc_dx = calc_dx * radarZoom * (radarUpdatedY/originalBGHeight);
		calc_dz = calc_dz * radarZoom * (radarUpdatedY/originalBGHeight);
		
		// The player's own object sits at distance 0, so its icons pass this check and get zero
		// offset.
		if(distance <= radarMaxDistance){
			
			//Player icon
			if(aTexture.name.Contains("Player")){
				// The three texture-name checks are independent: a texture named with "Player" is
				// drawn here at player size and again below at blip size, unless its name also
				// contains "radar".
				GUI.DrawTexture(new Rect(radarX+radarUpdatedX/playerBlipPos + calc_dx, radarY+radarUpdatedY/playerBlipPos + calc_dz,
				                         playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
			}
			
			if(!aTexture.name.Contains("radar")){
				// The blip sits radarUpdatedX/2.2 right of radarX plus its offset, 640/2.2 ≈ 291
				// px on a 1920 screen.
				GUI.DrawTexture(new Rect(radarX+radarUpdatedX/radarBlipPos + calc_dx, radarY+radarUpdatedY/radarBlipPos + calc_dz,
				                         radarUpdatedBlipSize, radarUpdatedBlipSize), aTexture);
			}
			
			//FOV cone
			if(aTexture.name.Contains("arrow")){
				// The FOV icon uses its own divisors, 3 and 35, and a size of Screen.width/10,
				// which is 192 px on a 1920 screen.
				GUI.DrawTexture(new Rect(radarX+radarUpdatedX/playerFOVBlipPosX + calc_dx, radarY+radarUpdatedY/playerFOVBlipPosY + calc_dz,
				                         Screen.width/(playerFOVBlipSize - playerBlipSize), Screen.width/(playerFOVBlipSize - playerBlipSize)), aTexture);
			}
		}
	}
}
