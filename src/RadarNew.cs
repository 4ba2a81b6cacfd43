/*
 * Draws an immediate-mode GUI minimap. Each OnGUI call paints the background, the player and
 * field-of-view markers, then one icon per tracked animal, placed by its distance and bearing
 * relative to the player's facing. Animals are found by three tags, and each tag group maps exact
 * object names to an icon. Tag searches run only while searchFlag is set, for one second after
 * Start or after setSearchFlag, such as when SpawnManager spawns an animal; otherwise the arrays
 * from the last search are redrawn. pause and resume move the radar's origin away and back.
 */
using UnityEngine;

public class RadarNew : MonoBehaviour 
{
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
    
    public Texture radarBG;

	public Transform centerObject;
	public float radarZoom;
    private string removeString;

	private int index;

	private float radarXAdjustRatio;
	private float radarYAdjustRatio;

	private float radarX;
	private float radarY;

	private float radarUpdatedX;
	private float radarUpdatedY;

	private int originalBGLength;
	private int originalBGHeight;

	private float radarBGSize;

	private float radarBlipPos;
	private float radarBlipSize;
	private float radarUpdatedBlipSize;

	private float playerBlipPos;
	private float playerBlipSize;
	private float playerUpdatedBlipSize;

	private float playerFOVBlipPosX;
	private float playerFOVBlipPosY;
	private float playerFOVBlipSize;

	public float radarMaxDistance;

    private UnityEngine.GameObject[] gos1;
    private UnityEngine.GameObject[] gos2;
    private UnityEngine.GameObject[] gos3;

    /// <summary>
    /// Start sets this before the first OnGUI, which is what fills the gos arrays before the draw
    /// loops read them.
    /// </summary>
    private bool searchFlag = false;
    
    private string tagFilter1 = "Type1Animal";
    private string tagFilter2 = "Type2Animal";
    private string tagFilter3 = "Type3Animal";//enemies
    private string tagFilter4 = "Eatable";

 
	void Start () 
	{
		centerObject = GameObject.FindWithTag("Player").transform;

        removeString = "(Clone)";

		radarXAdjustRatio = 0.95f;
		radarYAdjustRatio = 5.6f;

		radarBGSize = 3.0f;
		radarBlipSize = 35.0f;
		playerBlipSize = 10.0f;

		originalBGLength = 180;
		originalBGHeight = 183;

		playerBlipPos = 2.3f;
		radarBlipPos = 2.2f;

		playerFOVBlipPosX = 3.0f;
		playerFOVBlipPosY = 35.0f;
		playerFOVBlipSize = 20.0f;

		// These are screen fractions: on a 1920 by 1080 screen radarX is 1920 - 1920 / 0.95 ≈ -101
		// and radarY is 1080 / 5.6 ≈ 193.
		radarX = Screen.width - (Screen.width / radarXAdjustRatio);
		radarY = (Screen.height / radarYAdjustRatio);

		// These match the background rect of a third of the screen; at 1920 by 1080 that is 640 by
		// 360.
		radarUpdatedX = Screen.width / radarBGSize;
		radarUpdatedY = Screen.height / radarBGSize;

		// At 1920 wide an animal icon is 1920 / 35 ≈ 55 pixels and the player icon 1920 / 25 =
		// 76.8.
		radarUpdatedBlipSize = Screen.width / radarBlipSize;
		playerUpdatedBlipSize = Screen.width / (radarBlipSize - playerBlipSize);

        setSearchFlag();
	}

	void OnGUI () 
	{
		// The background is a third of the screen each way, scaled to fit its texture's aspect.
		GUI.DrawTexture (new Rect (radarX, radarY, Screen.width / 3.0f, Screen.height / 3.0f), radarBG, ScaleMode.ScaleToFit);

        drawBlip(this.centerObject.gameObject, blipPlayer);
        drawBlip(this.centerObject.gameObject, blipFOV);

        DrawBlipsForType1(tagFilter1);
        DrawBlipsForType2(tagFilter2);
        DrawBlipsForType3(tagFilter3);//enemies
	}

    public void setSearchFlag()
    {
        searchFlag = true;
        // Invoke finds the method by name, so renaming resetSearchFlag stops the flag from
        // clearing.
        Invoke("resetSearchFlag", 1f);
    }

    private void resetSearchFlag()
    {
        searchFlag = false;
    }

	void DrawBlipsForType1 (string tagName) 
	{
        if (searchFlag)
        {
            // Re-searched on every GUI event during the one-second window; between windows the
            // cached objects are drawn as found.
            gos1 = GameObject.FindGameObjectsWithTag(tagName);

            for (int i = 0; i < gos1.Length; i++)
            {
                index = gos1[i].name.IndexOf(removeString);
                // This renames the scene object itself, so the exact-name comparisons below and
                // any other code reading the name see it without the clone suffix.
                gos1[i].name = (index < 0) ? gos1[i].name : gos1[i].name.Remove(index, removeString.Length);
            }
        }

        // Objects whose name matches no branch are skipped and get no icon.
        for (int m = 0; m < gos1.Length ; m++)
        {
            if (gos1[m].name.Equals("Lion"))
            {
                drawBlip(gos1[m], blipLion);
            }
            else if (gos1[m].name.Equals("Lioness"))
            {
                drawBlip(gos1[m], blipLioness);
            }
            else if (gos1[m].name.Equals("Bear"))
            {
                drawBlip(gos1[m], blipBear);
            }
            else if (gos1[m].name.Equals("Buffalo"))
            {
                drawBlip(gos1[m], blipBuffalo);
            }
            else if (gos1[m].name.Equals("Zebra"))
            {
                drawBlip(gos1[m], blipZebra);
            }
            else if (gos1[m].name.Equals("Elephant"))
            {
                drawBlip(gos1[m], blipElephant);
            }
            else if (gos1[m].name.Equals("Rhino"))
            {
                drawBlip(gos1[m], blipRhino);
            }
            else if (gos1[m].name.Equals("Velociraptor"))
            {
                drawBlip(gos1[m], blipVelociraptor);
            }
            else if (gos1[m].name.Equals("Diplodocus"))
            {
                drawBlip(gos1[m], blipDiplodocus);
            }
            else if (gos1[m].name.Equals("Compsognathus"))
            {
                drawBlip(gos1[m], blipCompsognathus);
            }
            else if (gos1[m].name.Equals("Parasaurolophus"))
            {
                drawBlip(gos1[m], blipParasaurolophus);
            }
            else if (gos1[m].name.Equals("Stegosaurus"))
            {
                drawBlip(gos1[m], blipStegosaurus);
            }
            else if (gos1[m].name.Equals("Sabertooth"))
            {
                drawBlip(gos1[m], blipSabertooth);
            }
        }
    }

    void DrawBlipsForType2(string tagName)
    {
        if (searchFlag)
        {
            gos2 = GameObject.FindGameObjectsWithTag(tagName);

            for (int i = 0; i < gos2.Length; i++)
            {
                index = gos2[i].name.IndexOf(removeString);
                gos2[i].name = (index < 0) ? gos2[i].name : gos2[i].name.Remove(index, removeString.Length);
            }
        }

        for (int m = 0; m < gos2.Length; m++)
        {
            if (gos2[m].name.Equals("Fox"))
            {
                drawBlip(gos2[m], blipFox);
            }
            else if (gos2[m].name.Equals("Anaconda"))
            {
                // The Anaconda and WildCat names use the snake and cat icons.
                drawBlip(gos2[m], blipSnake);
            }
            else if (gos2[m].name.Equals("WildCat"))
            {
                drawBlip(gos2[m], blipCat);
            }
            else if (gos2[m].name.Equals("Wolf"))
            {
                drawBlip(gos2[m], blipWolf);
            }
            else if (gos2[m].name.Equals("Deer"))
            {
                drawBlip(gos2[m], blipDeer);
            }
            else if (gos2[m].name.Equals("Stag"))
            {
                drawBlip(gos2[m], blipStag);
            }
            else if (gos2[m].name.Equals("Goat"))
            {
                drawBlip(gos2[m], blipGoat);
            }
        }
    }

    void DrawBlipsForType3(string tagName)//enemies
    {
        if (searchFlag)
        {
            gos3 = GameObject.FindGameObjectsWithTag(tagName);

            for (int i = 0; i < gos3.Length; i++)
            {
                index = gos3[i].name.IndexOf(removeString);
                gos3[i].name = (index < 0) ? gos3[i].name : gos3[i].name.Remove(index, removeString.Length);
            }
        }

        // The same name can appear in different tag groups; each group draws only the objects with
        // its own tag.
        for (int m = 0; m < gos3.Length; m++)
        {
            if (gos3[m].name.Equals("Wolf"))
            {
                drawBlip(gos3[m], blipWolf);
            }
            else if (gos3[m].name.Equals("Bear"))
            {
                drawBlip(gos3[m], blipBear);
            }
            else if (gos3[m].name.Equals("Lion"))
            {
                drawBlip(gos3[m], blipLion);
            }
            else if (gos3[m].name.Equals("Zebra"))
            {
                drawBlip(gos3[m], blipZebra);
            }
            else if (gos3[m].name.Equals("Buffalo"))
            {
                drawBlip(gos3[m], blipBuffalo);
            }
            else if (gos3[m].name.Equals("Stag"))
            {
                drawBlip(gos3[m], blipStag);
            }
            else if (gos3[m].name.Equals("Sheep"))
            {
                drawBlip(gos3[m], blipSheep);
            }
            else if (gos3[m].name.Equals("Hare"))
            {
                drawBlip(gos3[m], blipHare);
            }
        }
    }

    void drawBlip (GameObject go, Texture aTexture) 
	{
		// dir points from the animal to the player; subtracting 270 degrees and the player's yaw
		// turns the bearing into the radar's frame, so it rotates with the player's facing.
		Vector3 dir = centerObject.position - go.transform.position;
		float dist = Vector3.Distance (centerObject.position, go.transform.position);
		float heading = (Mathf.Atan2 (dir.x, dir.z) * Mathf.Rad2Deg) - 270 - centerObject.eulerAngles.y;

		float tickDistanceX = dist * Mathf.Cos(heading * Mathf.Deg2Rad);
		float tickDistanceZ = dist * Mathf.Sin(heading * Mathf.Deg2Rad);

		// Converts the polar offset to pixels: each world unit is radarZoom * radarUpdatedY / 183
		// pixels, about 1.97 * radarZoom at 1080 high.
		tickDistanceX = tickDistanceX * radarZoom * (radarUpdatedY / originalBGHeight);
		tickDistanceZ = tickDistanceZ * radarZoom * (radarUpdatedY / originalBGHeight);

		// The range check uses the unscaled world distance, so changing radarZoom does not change
		// which animals appear.
		if (dist <= radarMaxDistance)
		{
            // The three checks are independent, so one texture can match more than one and be
            // drawn at more than one size and offset. For the player, dist is 0 and its icon sits
            // at the fixed offset alone.
            if(aTexture.name.Contains("Player"))
            {
                GUI.DrawTexture(new Rect(radarX + (radarUpdatedX / playerBlipPos) + tickDistanceX, radarY + (radarUpdatedY / playerBlipPos) + tickDistanceZ, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
            }
            if(!aTexture.name.Contains("radar"))
            {
                GUI.DrawTexture(new Rect(radarX + (radarUpdatedX / radarBlipPos) + tickDistanceX, radarY + (radarUpdatedY / radarBlipPos) + tickDistanceZ, radarUpdatedBlipSize, radarUpdatedBlipSize), aTexture);
            }
            if(aTexture.name.Contains("arrow"))
            {
                // The field-of-view icon is Screen.width / 10 wide, 192 pixels at 1920.
                GUI.DrawTexture(new Rect(radarX + (radarUpdatedX / playerFOVBlipPosX) + tickDistanceX, radarY + (radarUpdatedY / playerFOVBlipPosY) + tickDistanceZ, Screen.width / (playerFOVBlipSize - playerBlipSize), Screen.width / (playerFOVBlipSize - playerBlipSize)), aTexture);
            }
		}        
	}

	public void pause()
	{
		// Shifts every radar rect by a fixed -1220 on both axes, toward the top-left.
		radarX = -1220;
		radarY = -1220;
	}

	public void resume()
	{
		// Recomputed from the current Screen size, so a resolution change since Start is picked up
		// here, though the blip sizes set in Start are not.
		radarX = Screen.width - (Screen.width / radarXAdjustRatio);
		radarY = (Screen.height / radarYAdjustRatio);
	}
}
